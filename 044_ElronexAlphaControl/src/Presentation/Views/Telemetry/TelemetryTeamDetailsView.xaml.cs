/*
 * Code-behind for a team details view that opens a context popup when an item in Items is clicked
 * and sends move-to-team or move-to-sector choices back to the view model. A one-way binding
 * copies DataContext.ContextViewModel.IsOpen into IsContextPopupOpen, and its change callback
 * centers PopupContext and opens or closes it. A mouse-up on Items asks the view model to set a
 * context for the selected item, and closing the popup sets that context to null and resets
 * PopupPanel. The move buttons store their context view model in a field that the menu item
 * handlers use once and then set back to null.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using Action = System.Action;

using Elronex.AlphaControl.Application.ViewModels.Telemetry;
using Elronex.AlphaControl.Application.ViewModels.Telemetry.Popups;
using Elronex.AlphaControl.Presentation.Controls.PivotViewer;
using Elronex.AlphaControl.Presentation.Views.Telemetry;
using Elronex.AlphaControl.Presentation.Helpers;

namespace Elronex.AlphaControl.Presentation.Views.Telemetry
{
    /// <summary>
    /// Interaction logic for TelemetryTeamDetailsView.xaml
    /// </summary>
    public partial class TelemetryTeamDetailsView
    {
        /// <summary>
        /// Set by the preview mouse-down, so that mouse-up can tell a real click on Items from a
        /// release that had no press there.
        /// </summary>
        private bool _recognizedLeftMouseButtonDown;
        /// <summary>
        /// The selection seen at the last handled mouse-up, compared against Items.SelectedItem to
        /// skip releases that change nothing.
        /// </summary>
        private object _lastSelectedObject;
        private TelemetryIcmContextViewModel _icmContextViewModel;

        public static readonly DependencyProperty IsContextPopupOpenProperty = DependencyProperty.Register("IsContextPopupOpen", typeof(bool), typeof(TelemetryTeamDetailsView), 
            new PropertyMetadata( false, IsContextPopupOpenChanged));

        public TelemetryTeamDetailsView()
        {
            InitializeComponent();

            // The source is the view itself, so the path is resolved through its DataContext;
            // OneWay means changes to the property are never pushed back to the view model.
            var isOpenBinding = new System.Windows.Data.Binding("DataContext.ContextViewModel.IsOpen")
            {
                Source = this,
                Mode = System.Windows.Data.BindingMode.OneWay
            };

            SetBinding(IsContextPopupOpenProperty, isOpenBinding);
        }

        public bool IsContextPopupOpen
        {
            get { return (bool)GetValue(IsContextPopupOpenProperty); }
            set { SetValue(IsContextPopupOpenProperty, value); }
        }

        private static void IsContextPopupOpenChanged(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs args)
        {
            var view = dependencyObject as TelemetryTeamDetailsView;
            if (view != null)
            {
                // The popup is centered before IsOpen is set, so it appears already in position.
                if ((bool)args.NewValue)
                {
                    view.PopupPanel.CenterPopup(view.PopupContext);
                    view.PopupPanel.InvalidateVisual();
                }

                view.PopupContext.IsOpen = (bool)args.NewValue;
            }
        }

        private ITelemetryTeamDetailsViewModel CurrentViewModel
        {
            get { return DataContext as ITelemetryTeamDetailsViewModel; }
        }

        private void Items_OnPreviewMouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            _recognizedLeftMouseButtonDown = true;
        }

        private void Items_OnMouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // Returns early only when no press was recorded and the selection is unchanged; a new
            // selection is handled even without a recorded press.
            if (!_recognizedLeftMouseButtonDown && _lastSelectedObject == Items.SelectedItem)
            {
                return;
            }

            _recognizedLeftMouseButtonDown = false;
            _lastSelectedObject = Items.SelectedItem;

            if (Items.SelectedItem == null)
            {
                return;
            }

            // When IsContextMenuClick returns true, the context view model is not set for the
            // selected item.
            if (!TelemetryMonitoringView.IsContextMenuClick(Items, sender, e))
            {
                CurrentViewModel.SetContextViewModelFor(Items.SelectedItem);
            }
        }

        private void PopupItem_OnClosed(object sender, System.EventArgs e)
        {
            CurrentViewModel.SetContextViewModelFor(null);
            PopupPanel.Reset();
        }

        private void MenuItemBack_OnClick(object sender, RoutedEventArgs e)
        {
            this.PopupPanel.Back();
        }

        private void MenuItem_OnClick(object sender, System.Windows.RoutedEventArgs e)
        {
            // Keeps the popup open while the context menu is shown over it; ContextMenu_OnClosed
            // sets it back to false.
            PopupContext.StaysOpen = true;

            // Remembered until a target is chosen; the menu closes before the item's click is
            // raised, so closing keeps it. The item handlers ignore clicks once it is null.
            _icmContextViewModel = (sender as FrameworkElement).DataContext as TelemetryIcmContextViewModel;

            var menuItem = (sender as FrameworkElement).ContextMenu;
            // Setting ItemsSource to null first makes the menu rebuild its items even when the
            // same collection is assigned again.
            menuItem.ItemsSource = null;
            menuItem.ItemsSource = _icmContextViewModel.MoveToTargetTeams;
            menuItem.IsOpen = true;
        }

        private void MenuItemSectors_OnClick(object sender, System.Windows.RoutedEventArgs e)
        {
            PopupContext.StaysOpen = true;

            _icmContextViewModel = (sender as FrameworkElement).DataContext as TelemetryIcmContextViewModel;

            var menuItem = (sender as FrameworkElement).ContextMenu;
            menuItem.ItemsSource = null;
            menuItem.ItemsSource = _icmContextViewModel.MoveToTargetSectors;
            menuItem.IsOpen = true;
        }

        private void EventSetter_OnHandler(object sender, RoutedEventArgs e)
        {
            if (_icmContextViewModel == null)
            {
                return;
            }

            // The field is cleared afterwards, so later clicks do nothing until one of the move
            // buttons stores a context again.
            _icmContextViewModel.MoveSelectedItemToTeam((Elronex.AlphaService.Telemetry.ITeam)(sender as MenuItem).DataContext);

            _icmContextViewModel = null;
        }

        private void EventSetterSector_OnHandler(object sender, RoutedEventArgs e)
        {
            if (_icmContextViewModel == null)
            {
                return;
            }

            _icmContextViewModel.MoveSelectedItemToSector((Elronex.AlphaService.Telemetry.ISector)(sender as MenuItem).DataContext);

            _icmContextViewModel = null;
        }

        private void ContextMenu_OnClosed(object sender, System.Windows.RoutedEventArgs e)
        {
            PopupContext.StaysOpen = false;
        }
    }
}
