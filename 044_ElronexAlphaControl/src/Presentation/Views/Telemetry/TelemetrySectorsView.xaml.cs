/*
 * Routes clicks in the sector list the same way as the base-station list: a left click shows
 * sector details or opens a radial context popup. That popup's open state follows the view model's
 * ContextViewModel.IsOpen. Attaching a beeper adds a second step: the attach item opens a nested
 * context menu of attachable beepers and holds the popup open. It also stores the sector's context
 * view model in _sectorContextViewModel until a beeper is picked.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using Elronex.AlphaControl.Application.ViewModels.Telemetry;
using Elronex.AlphaControl.Application.ViewModels.Telemetry.Popups;
using Elronex.AlphaControl.Presentation.Controls;
using Elronex.AlphaService.Telemetry.Devices;

namespace Elronex.AlphaControl.Presentation.Views.Telemetry
{
    // Interaction logic for TelemetrySectorsView.xaml
    [ExcludeFromCodeCoverage] //need to exclude this from code coverage, use GUI testing
    public partial class TelemetrySectorsView
    {
        public static readonly DependencyProperty IsContextPopupOpenProperty =
            DependencyProperty.Register("IsContextPopupOpen", typeof (bool), typeof (TelemetrySectorsView),
                new PropertyMetadata(false, IsContextPopupOpenChanged));

        private bool _recognizedLeftMouseButtonDown;
        private object _lastSelectedObject;
        
        /// <summary>
        /// Set when the beeper menu opens and cleared after one beeper is attached; while null,
        /// beeper clicks are ignored.
        /// </summary>
        private TelemetrySectorContextViewModel _sectorContextViewModel;

        public TelemetrySectorsView()
        {
            InitializeComponent();
            // One-way binding with the view as Source, so a change of ContextViewModel.IsOpen runs
            // IsContextPopupOpenChanged.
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
            var view = dependencyObject as TelemetrySectorsView;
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

        private TelemetrySectorsViewModel CurrentViewModel
        {
            get { return DataContext as TelemetrySectorsViewModel; }
        }

        private void Items_OnPreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            _recognizedLeftMouseButtonDown = true;
        }

        private void Items_OnMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            //HACK: fix for problem with right click
            if (!_recognizedLeftMouseButtonDown && _lastSelectedObject == Items.SelectedItem)
            {
                // An up with no recorded preview down on an unchanged selection only tries the
                // details path and never opens the popup.
                ShowSectorDetails(sender, e);
                return;
            }

            // Reset here so only the next preview down marks the following up as a fresh click.
            _recognizedLeftMouseButtonDown = false;

            _lastSelectedObject = Items.SelectedItem;

            if (Items.SelectedItem == null)
            {
                return;
            }

            if (!ShowSectorDetails(sender, e)) //if not right click, try opening radial context menu
            {
                CurrentViewModel.SetContextViewModelFor(Items.SelectedItem);
            }
        }

        private void PopupItem_OnClosed(object sender, EventArgs e)
        {
            CurrentViewModel.SetContextViewModelFor(null);
            PopupPanel.Reset();
        }

        private void MenuItemBack_OnClick(object sender, RoutedEventArgs e)
        {
            PopupPanel.Back();
        }

        private bool ShowSectorDetails(object sender, MouseButtonEventArgs e)
        {
            // IsContextMenuClick decides; details are shown only on true, and false sends the
            // caller on to the popup.
            bool saveToShow = TelemetryMonitoringView.IsContextMenuClick(Items, sender, e);

            if (saveToShow)
            {
                CurrentViewModel.ShowSectorDetails(Items.SelectedItem);
            }

            return saveToShow;
        }

        private void MenuItemAttachBeeper_OnClick(object sender, RoutedEventArgs e)
        {
            // Stops the radial popup from closing when the nested beeper menu is clicked, since a
            // non-staying Popup closes on clicks outside it.
            PopupContext.StaysOpen = true;
            
            _sectorContextViewModel = ((FrameworkElement)sender).DataContext as TelemetrySectorContextViewModel;
            ContextMenu cm = ((FrameworkElement) sender).ContextMenu;

            // Assigning the same collection instance again would not count as a change, so nulling
            // it first forces the items to be regenerated.
            cm.ItemsSource = null; // to get ItemsSource reevaluated
            cm.ItemsSource = _sectorContextViewModel.AttachableBeepers;
            cm.IsOpen = true;

        }

        private void ContextMenu_OnClosed(object sender, RoutedEventArgs e)
        {
            // Lets the popup close normally again. The sector is kept: the menu closes before
            // the item's click is raised, and the click handler clears it.
            PopupContext.StaysOpen = false;

        }

        private void EventSetterBeeper_OnHandler(object sender, RoutedEventArgs e)
        {
            if (_sectorContextViewModel == null)
            {
                return;
            }

            // Each beeper item's DataContext is an element of AttachableBeepers and is cast to
            // IIcm. Clearing the field afterward stops a second click from attaching again.
            _sectorContextViewModel.AttachSelectedItemToSector((IIcm) ((MenuItem) sender).DataContext);
            _sectorContextViewModel = null;
        }
    }
}
