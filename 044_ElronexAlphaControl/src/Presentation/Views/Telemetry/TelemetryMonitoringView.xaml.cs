/*
 * Code-behind for the telemetry monitoring view, linking item clicks to the team context popup and
 * team details. A left-button release either opens details, when it lands on the item's
 * "GridContextMenu" area, or asks the view model for a context popup for the selected item. The
 * view model's popup `IsOpen` flag reaches the view through a one-way bound dependency property,
 * whose change callback centres and opens or closes `PopupContext`. The sector context menu holds
 * the team context in a field between its opening click and the item click, and keeps the popup
 * open meanwhile.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using Elronex.AlphaControl.Application;
using Elronex.AlphaControl.Application.ViewModels.Telemetry;
using Elronex.AlphaControl.Application.ViewModels.Telemetry.Popups;
using Elronex.AlphaService.Database;
using Elronex.AlphaService.Telemetry;
using Point = System.Windows.Point;

namespace Elronex.AlphaControl.Presentation.Views.Telemetry
{
    /// <summary>
    /// Interaction logic for TelemetryMonitoringView.xaml
    /// </summary>
    public partial class TelemetryMonitoringView
    {
        /// <summary>
        /// Set by the preview mouse-down on `Items` and cleared by the mouse-up handler, so the up
        /// handler can tell whether a down preceded it.
        /// </summary>
        private bool _recognizedLeftMouseButtonDown;

        /// <summary>
        /// The selection seen at the last handled release. It is compared with the current
        /// selection to detect a repeated release on the same item.
        /// </summary>
        private object _lastSelectedObject;

        /// <summary>
        /// Mirrors `ContextViewModel.IsOpen`. Its change callback is what actually opens or closes
        /// `PopupContext`.
        /// </summary>
        public static readonly DependencyProperty IsContextPopupOpenProperty =
           DependencyProperty.Register("IsContextPopupOpen",
                                       typeof (bool),
                                       typeof (TelemetryMonitoringView),
                                       new PropertyMetadata(false, IsContextPopupOpenChanged));

        public TelemetryMonitoringView()
        {
            InitializeComponent();
            // The source is the view itself, with a path through `DataContext`, so the binding
            // follows `DataContext` changes. Null links along the path leave the property at its
            // default of false.
            var binding = new Binding("DataContext.ContextViewModel.IsOpen")
                              {
                                  Source = this,
                                  Mode = BindingMode.OneWay
                              };

            SetBinding(IsContextPopupOpenProperty, binding);
        }

        public bool IsContextPopupOpen
        {
            get { return (bool) GetValue(IsContextPopupOpenProperty); }
            set { SetValue(IsContextPopupOpenProperty, value); }
        }

        public PressureThresholdCompliance CurrentPressureThresholdCompliance
        {
            get { return PressureThresholdCompliance.En; }
        }

        /// <summary>
        /// When the popup opens, it is centred and the panel redrawn before `IsOpen` is set. On
        /// close, only `IsOpen` is cleared.
        /// </summary>
        private static void IsContextPopupOpenChanged(DependencyObject dependencyObject,
                                                      DependencyPropertyChangedEventArgs args)
        {
            var view = dependencyObject as TelemetryMonitoringView;

            if (view != null)
            {
                if ((bool) args.NewValue)
                {
                    view.PopupPanel.CenterPopup(view.PopupContext);
                    view.PopupPanel.InvalidateVisual();
                }
                
                view.PopupContext.IsOpen = (bool) args.NewValue;
            }
        }
        
        private TelemetryMonitoringViewModel CurrentViewModel
        {
            get { return DataContext as TelemetryMonitoringViewModel; }
        }

        /// <summary>
        /// Holds the team context from the sector menu's opening click until a sector item is
        /// chosen, then it is cleared.
        /// </summary>
        private TelemetryTeamContextViewModel _teamContextViewModel;

        private void MenuItemSectors_OnClick(object sender, RoutedEventArgs e)
        {
            // `StaysOpen` is set so the popup does not close when focus moves to the sector
            // context menu. `ContextMenu_OnClosed` clears it again.
            PopupContext.StaysOpen = true;
            
            _teamContextViewModel = ((FrameworkElement) sender).DataContext as TelemetryTeamContextViewModel;
            ContextMenu contextMenu = ((FrameworkElement) sender).ContextMenu;
            // `ItemsSource` is cleared before reassigning so that the same collection instance is
            // re-read when the menu opens again.
            contextMenu.ItemsSource = null;
            contextMenu.ItemsSource = _teamContextViewModel.MoveToTargetSectors;
            contextMenu.IsOpen = true;
        }
        
        private void EventSetterSector_OnHandler(object sender, RoutedEventArgs e)
        {
            // The menu closes before the item's click is raised, so closing keeps the context;
            // it is null only before the menu was opened.
            if (_teamContextViewModel == null)
                return;
            
            _teamContextViewModel.MoveSelectedItemToSector((ISector)((MenuItem)sender).DataContext);

            // Cleared so that a later item event without a fresh menu opening is ignored by the
            // null check above.
            _teamContextViewModel = null;
        }

        private void Items_OnPreviewMouseLeftButtonDown(object sender,
                                                        MouseButtonEventArgs e)
        {
            _recognizedLeftMouseButtonDown = true;
        }

        private void Items_OnMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // A release with no recorded preview-down on an unchanged selection goes straight to
            // details. The flag and the remembered selection are left untouched in that case.
            if ((!_recognizedLeftMouseButtonDown) &&
                (_lastSelectedObject == Items.SelectedItem))
            {
                ShowTeamDetails(sender, e);
                return;
            }

            // Every other release resets the flag and records the current selection for the next
            // comparison.
            _recognizedLeftMouseButtonDown = false;
            _lastSelectedObject = Items.SelectedItem;

            if (Items.SelectedItem == null)
            {
                return;
            }
            
            // A release on the item's context-menu area shows team details. Any other release
            // opens the context popup for the selected item.
            if (!ShowTeamDetails(sender, e))
            {
                CurrentViewModel.SetContextViewModelFor(Items.SelectedItem);
            }
        }

        /// <summary>
        /// When the popup closes, the view model's context is cleared and the panel is reset, ready
        /// for the next item.
        /// </summary>
        private void PopupItem_OnClosed(object sender, EventArgs e)
        {
            CurrentViewModel.SetContextViewModelFor(null);
            PopupPanel.Reset();
        }

        private void ContextMenu_OnClosed(object sender, RoutedEventArgs e)
        {
            PopupContext.StaysOpen = false;
        }
        
        /// <summary>
        /// Returns whether the release was over the context-menu area, and shows details for the
        /// selected item in that case.
        /// </summary>
        private bool ShowTeamDetails(object sender, MouseButtonEventArgs e)
        {
            bool isContextMenuClick = IsContextMenuClick(Items, sender, e);
            if(isContextMenuClick)
                CurrentViewModel.ShowTeamDetails(Items.SelectedItem);
            return isContextMenuClick;
        }

        private void MenuItemBack_OnClick(object sender, RoutedEventArgs e)
        {
            PopupPanel.Back();
        }

        /// <summary>
        /// Hit-tests `reference` at the mouse position, taken relative to `sender`. It returns true
        /// on the first visible `Grid` named "GridContextMenu" and stops the walk at that point.
        /// </summary>
        public static bool IsContextMenuClick(Visual reference, object sender, MouseButtonEventArgs e)
        {
            bool isOverContextMenuArea = false;

            // Retrieve the coordinate of the mouse position.
            var p = e.GetPosition((IInputElement) sender);

            VisualTreeHelper.HitTest(reference, null, result =>
            {
                var grid = result.VisualHit as Grid;

                if (grid != null && grid.Name == "GridContextMenu" && grid.Visibility != Visibility.Collapsed)
                {
                    isOverContextMenuArea = true;
                    return HitTestResultBehavior.Stop;
                }

                return HitTestResultBehavior.Continue;
            }, new PointHitTestParameters(p));

            return isOverContextMenuArea;
        }
    }
}
