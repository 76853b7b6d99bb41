using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using Elronex.AlphaControl.Application.ViewModels.Telemetry;
using Elronex.AlphaControl.Application.ViewModels.Telemetry.Popups;
using Elronex.AlphaControl.Presentation.Controls.PivotViewer;
using Elronex.AlphaService.Telemetry;
using WPFLocalizeExtension.Engine;

namespace Elronex.AlphaControl.Presentation.Views.Telemetry
{
    /// <summary>
    /// Interaction logic for TelemetryIcmsPendingView.xaml
    /// </summary>
    public partial class TelemetryIcmsPendingView
    {
        /// <summary>
        /// Applies Binding for IsContextPopupOpen
        /// </summary>
        public static readonly DependencyProperty IsContextPopupOpenProperty =
            DependencyProperty.Register("IsContextPopupOpen", typeof(bool), typeof(TelemetryIcmsPendingView),
                new PropertyMetadata(false, IsContextPopupOpenChanged));

        /// <summary>
        /// Determines whether the context popup is visible.
        /// The value is bound to ContextViewModel.IsOpen of the view model.
        /// </summary>
        public bool IsContextPopupOpen
        {
            get { return (bool)GetValue(IsContextPopupOpenProperty); }
            set { SetValue(IsContextPopupOpenProperty, value); }
        }

        /// <summary>
        ///  If IsContextPopupOpen updates, ensure popup settings are in the correct state
        /// </summary>
        /// <param name="dependencyObject"></param>
        /// <param name="args"></param>
        private static void IsContextPopupOpenChanged(DependencyObject dependencyObject,
            DependencyPropertyChangedEventArgs args)
        {
            var view = dependencyObject as TelemetryIcmsPendingView;
            if (view != null)
            {
                if ((bool)args.NewValue)
                {
                    // Centers the popup before opening it, so it first appears already in
                    // position.
                    view.PopupPanel.CenterPopup(view.PopupContext);
                    view.PopupPanel.InvalidateVisual();
                }
                // Runs on close too, so the popup follows the view model's IsOpen either way.
                view.PopupContext.IsOpen = (bool)args.NewValue;
            }
        }

        #region other variables

        private bool _recognizedLeftMouseButtonDown;
        private Object _lastSelectedObject;
        private TelemetryIcmContextViewModel _icmContextViewModel;

        private TelemetryIcmsPendingViewModel CurrentViewModel
        {
            get { return DataContext as TelemetryIcmsPendingViewModel; }
        }
        #endregion

        public TelemetryIcmsPendingView()
        {
            InitializeComponent();
            // A one-way binding through this view's DataContext lets the view model open and close
            // the popup, and it follows a DataContext change.
            var binding = new Binding("DataContext.ContextViewModel.IsOpen")
            {
                Source = this,
                Mode = BindingMode.OneWay
            };
            SetBinding(IsContextPopupOpenProperty, binding);
        }

        private void Items_OnPreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            _recognizedLeftMouseButtonDown = true;
        }

        /// <summary>
        /// Opens the context popup for the selected item, unless the click belonged to a context menu
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Items_OnMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Ignore the release unless a press was recognized
            //  or the selection has changed since the last time.
            if (!_recognizedLeftMouseButtonDown && _lastSelectedObject == Items.SelectedItem)
                return;
            // Clears the press flag and records the selection, so a later release with no new
            // press and the same selection is ignored.
            _recognizedLeftMouseButtonDown = false;
            _lastSelectedObject = Items.SelectedItem;
        
            // Nothing selected, don't show the popup.
            if (Items.SelectedItem == null)
                return;

            // Did the user click in the context menu?  If so, don't open the
            //  popup, but leave it up to the menu to handle the click properly.
            if (TelemetryMonitoringView.IsContextMenuClick(Items, sender, e))
                return;

            CurrentViewModel.SetContextViewModelFor(Items.SelectedItem);
        }

        private void PopupItem_OnClosed(object sender, EventArgs e)
        {
            // Clearing the context view model sets ContextViewModel.IsOpen back, which keeps the
            // bound property in line with the popup once it closes.
            CurrentViewModel.SetContextViewModelFor(null);
            PopupPanel.Reset();
        }

        private void MenuItemClose_OnClick(object sender, RoutedEventArgs e)
        {
            PopupContext.IsOpen = false;
        }

        private void MenuItem_OnClick(object sender, RoutedEventArgs e)
        {
            // Keeps the popup from closing while its context menu takes focus.
            // ContextMenu_OnClosed resets it.
            PopupContext.StaysOpen = true;

            _icmContextViewModel = (sender as FrameworkElement).DataContext as TelemetryIcmContextViewModel;
            var contextMenu = (sender as FrameworkElement).ContextMenu;
            // Setting null first forces the menu to rebuild its items, even if the team list is
            // the same instance.
            contextMenu.ItemsSource = null;
            contextMenu.ItemsSource = _icmContextViewModel.MoveToTargetTeams;
            contextMenu.Tag = _icmContextViewModel;

            contextMenu.IsOpen = true;
        }

        private void EventSetter_OnHandler(object sender, RoutedEventArgs e)
        {
            // Uses the view model captured when the menu opened, then drops it so it is not used
            // again.
            var menuItem = sender as MenuItem;
            var ownerMenu = ItemsControl.ItemsControlFromItemContainer(menuItem) as ContextMenu;
            var viewModel = (ownerMenu != null ? ownerMenu.Tag as TelemetryIcmContextViewModel : null) ?? _icmContextViewModel;
            viewModel.MoveSelectedItemToTeam((ITeam)menuItem.DataContext);
            _icmContextViewModel = null;
        }

        private void ContextMenu_OnClosed(object sender, RoutedEventArgs e)
        {
            PopupContext.StaysOpen = false;
            _icmContextViewModel = null;
        }
    }
}
