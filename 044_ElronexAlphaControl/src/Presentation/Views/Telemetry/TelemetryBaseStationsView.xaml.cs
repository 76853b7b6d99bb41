/*
 * Routes clicks in the base-station list: a left click either shows the selected station's details
 * or, through the view model, opens a radial context popup for it. The popup's IsOpen follows the
 * view model's ContextViewModel.IsOpen one way via the IsContextPopupOpen dependency property.
 * Closing the popup clears that context and resets the panel.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using Elronex.AlphaControl.Application.ViewModels.Telemetry;

namespace Elronex.AlphaControl.Presentation.Views.Telemetry
{
    // Interaction logic for TelemetryBaseStationsView.xaml
    [ExcludeFromCodeCoverage] //need to exclude this from code coverage, use GUI testing
    public partial class TelemetryBaseStationsView : UserControl
    {
        public static readonly DependencyProperty IsContextPopupOpenProperty =
            DependencyProperty.Register("IsContextPopupOpen", typeof (bool), typeof (TelemetryBaseStationsView),
                new PropertyMetadata(false, IsContextPopupOpenChanged));

        /// <summary>
        /// Set by each preview down and cleared in the up handler; together with
        /// _lastSelectedObject it routes repeated clicks.
        /// </summary>
        private bool _recognizedLeftMouseButtonDown;
        private object _lastSelectedObject;
        
        public TelemetryBaseStationsView()
        {
            InitializeComponent();
            // Source is the view itself, so the path tracks whichever DataContext is assigned
            // later.
            var bindingContex = new Binding("DataContext.ContextViewModel.IsOpen") {Source = this, Mode = BindingMode.OneWay};
            SetBinding(IsContextPopupOpenProperty, bindingContex);

        }

        public bool IsContextPopupOpen
        {
            get { return (bool)GetValue(IsContextPopupOpenProperty); }
            set { SetValue(IsContextPopupOpenProperty, value); }
        }

        private static void IsContextPopupOpenChanged(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs args)
        {
            var view = dependencyObject as TelemetryBaseStationsView;
            if (view != null)
            {
                // Centering and redraw happen only on opening; closing just sets IsOpen false.
                if ((bool)args.NewValue)
                {
                    view.PopupPanel.CenterPopup(view.PopupContext);
                    view.PopupPanel.InvalidateVisual();
                }

                view.PopupContext.IsOpen = (bool) args.NewValue;
            }
        }
        private TelemetryBaseStationsViewModel CurrentViewModel { get { return DataContext as TelemetryBaseStationsViewModel; } }
        
        private void Items_OnPreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            _recognizedLeftMouseButtonDown = true;
        }

        private void Items_OnMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            //HACK: fix for problem with right click
            if ((!_recognizedLeftMouseButtonDown) && (_lastSelectedObject == Items.SelectedItem))
            {
                // An up without a recorded preview down, on the same selection as before, skips
                // the popup and only tries the details path.
                ShowBaseStationDetails(sender, e);
                return;
            }
            
            // Cleared so the next up needs a fresh preview down to count as a normal click.
            _recognizedLeftMouseButtonDown = false;

            _lastSelectedObject = Items.SelectedItem;

            if (Items.SelectedItem == null)
            {
                return;
            }
            
            if (!ShowBaseStationDetails(sender, e)) //if not right click, try opening radial context menu
            {
                CurrentViewModel.SetContextViewModelFor(Items.SelectedItem);
            }
        }

        private void PopupItem_OnClosed(object sender, EventArgs e)
        {
            // Runs on every close of the popup, so the view model's context is cleared however the
            // popup was dismissed.
            CurrentViewModel.SetContextViewModelFor(null);
            PopupPanel.Reset();
        }

        private bool ShowBaseStationDetails(object sender, MouseButtonEventArgs e)
        {
            // IsContextMenuClick decides; details show only on true, and false sends the caller on
            // to the popup.
            bool saveToShow = TelemetryMonitoringView.IsContextMenuClick(Items, sender, e);

            if (saveToShow)
            {
                CurrentViewModel.ShowBaseStationDetails(Items.SelectedItem);
            }

            return saveToShow;
        }

        private void MenuItemBack_OnClick(object sender, RoutedEventArgs e)
        {
            PopupPanel.Back();
        }
    }
}
