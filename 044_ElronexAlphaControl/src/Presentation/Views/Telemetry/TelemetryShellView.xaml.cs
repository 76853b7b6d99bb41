/*
 * Code-behind for the telemetry shell, handling the par timer menu, closing the filter editor and
 * refreshing tooltips. Timer menu clicks are forwarded to `TelemetryShellViewModel`, and the pause
 * and resume items are shown according to the timer's current state. A left-button release outside
 * the filter presenter cancels the edit shell while the filter editor is shown.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using Elronex.A2.Core.Telemetry;
using Elronex.AlphaControl.Application;
using Elronex.AlphaControl.Application.ViewModels.Telemetry;

namespace Elronex.AlphaControl.Presentation.Views.Telemetry
{
    /// <summary>
    /// Interaction logic for TelemetryShellView.xaml
    /// </summary>
    public partial class TelemetryShellView
    {
        public TelemetryShellView()
        {
            InitializeComponent();
        }

        private TelemetryShellViewModel ViewModel
        {
            get { return DataContext as TelemetryShellViewModel; }
        }

        private void NavigateTimerClick(object sender, RoutedEventArgs e)
        {
            // In replay mode the timer button does nothing, so no menu opens.
            if(ViewModel.IsInReplayMode)
            {
                return;
            }

            // Whichever of the icon or countdown is visible owns the context menu to open. The
            // icon is checked first.
            if(NavigateTimerContentIcon.Visibility == Visibility.Visible)
            {
                NavigateTimerContentIcon.ContextMenu.IsOpen = true;
                return;
            }

            if (NavigateTimerContentCountdown.Visibility == Visibility.Visible)
            {
                NavigateTimerContentCountdown.ContextMenu.IsOpen = true;
            }
        }

        private void StartParTimer_OnClick(object sender, RoutedEventArgs e)
        {
            MenuItem menuItem = (MenuItem) sender;

            // The menu item's `Tag` holds the duration as text, so a `Tag` of "10" starts the
            // timer with 10. A non-numeric or non-string `Tag` throws.
            ViewModel.StartParTimer(int.Parse((string) menuItem.Tag));
        }

        private void MenuItemParTimerPause_OnClick(object sender, RoutedEventArgs e)
        {
            // Pause, resume and stop are ignored when no par timer exists.
            if (ViewModel.ParTimer != null)
            {
                ViewModel.PauseParTimer();
            }
        }

        private void MenuItemParTimerResume_OnClick(object sender, RoutedEventArgs e)
        {
            if (ViewModel.ParTimer != null)
            {
                ViewModel.ResumeParTimer();
            }
        }

        private void MenuItemParTimerStop_OnClick(object sender, RoutedEventArgs e)
        {
            if (ViewModel.ParTimer != null)
            {
                ViewModel.StopParTimer();
            }
        }

        private void ContextMenu_OnOpened(object sender, RoutedEventArgs e)
        {
            // Pause is shown only for a running timer and resume only for a paused one. Both are
            // hidden when there is no timer.
            MenuItemParTimerPause.Visibility = ViewModel.ParTimer != null && ViewModel.ParTimer.State == TelemetryTimerState.Running ? Visibility.Visible : Visibility.Collapsed;
            MenuItemParTimerResume.Visibility = ViewModel.ParTimer != null && ViewModel.ParTimer.State == TelemetryTimerState.Paused ? Visibility.Visible : Visibility.Collapsed;
        }

        private void TelemetryShellView_OnMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Clicks inside the filter presenter itself must not cancel the editor.
            if (FilterPresenter.IsMouseOver || FilterPresenter.IsMouseDirectlyOver)
            {
                return;
            }

            if (!(FilterPresenter.Content is FrameworkElement))
            {
                return;
            }

            // The release only cancels when the presenter currently hosts the filter edit view
            // model.
            if (!((FilterPresenter.Content as FrameworkElement).DataContext is TelemetryFilterEditViewModel))
            {
                return;
            }

            var editShell = DataContext as IEditShell;
            if(editShell == null)
            {
                return;
            }

            // The shell's `DataContext` must implement `IEditShell`, otherwise nothing is
            // cancelled.
            editShell.Cancel();
        }

        private void FrameworkElement_OnToolTipOpening(object sender, ToolTipEventArgs e)
        {
            DependencyObject o = sender as DependencyObject;
            if(o == null)
            {
                return;
            }

            // Re-reads the tooltip binding just before display, so the tooltip shows current
            // values without needing change notifications.
            BindingExpression be = BindingOperations.GetBindingExpression(o, FrameworkElement.ToolTipProperty);
            if (be != null)
            {
                be.UpdateTarget();
            }
        }
    }
}
