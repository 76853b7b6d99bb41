/*
 * Handles clicks in a telemetry alarm list: a row button opens its context menu or starts an
 * evacuation. The notification acted on comes from the clicked element's NotificationItem data
 * context. Each handler stores the clicked element in _currentContext before CurrentNotification
 * is read. The safety-team menu is rebuilt from the view model's teams on each opening, and
 * choosing a team sends it for the stored notification. Converters below set grid spans from text
 * and show alarm buttons per notification kind.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Elronex.AlphaControl.Application.ViewModels.Telemetry;
using Elronex.AlphaControl.Domain.Models;
using Elronex.AlphaService.Telemetry;
using Elronex.AlphaService.Telemetry.Devices.Peripherals;
using Elronex.Library.Extensions;
using MenuItem = System.Windows.Controls.MenuItem;

namespace Elronex.AlphaControl.Presentation.Views.Telemetry
{
    // Interaction logic for TelemetryAlarmsView.xaml
    [ExcludeFromCodeCoverage] //need to exclude this from code coverage, use GUI testing
    public partial class TelemetryAlarmsView
    {
        private const string SafetyTeamMenuName = "SafetyTeamMenu";
        /// <summary>
        /// Set by each click handler; CurrentNotification dereferences it, so it must be set first.
        /// </summary>
        private FrameworkElement _currentContext;
        public TelemetryAlarmsView()
        {
            InitializeComponent();
        }

        private TelemetryAlarmsViewModel ViewModel { get { return DataContext as TelemetryAlarmsViewModel; } }

        /// <summary>
        /// Null unless the stored element's data context is a NotificationItem with a notification.
        /// </summary>
        private ITelemetryNotificationModel CurrentNotification
        {
            get
            {
                var item = _currentContext.DataContext as NotificationItem;
                if (item != null && item.Notification != null)
                {
                    return item.Notification;
                }

                return null;
            }
        }

        private void ButtonBase_OnClick(object sender, RoutedEventArgs e)
        {
            _currentContext = (FrameworkElement)sender;
            // Only the menu named SafetyTeamMenu is rebuilt; other menus open as declared.
            if (_currentContext.ContextMenu.Name == SafetyTeamMenuName) 
            {
                InitializeSafetyTeamMenu(_currentContext.ContextMenu);
            }
            _currentContext.ContextMenu.IsOpen = true;            

        }

        private void SendSafetyTeam_OnClick(object sender, RoutedEventArgs e)
        {
            // The team rides on the item's DataContext, set in CreateMenuItem.
            var team = ((MenuItem) sender).DataContext as ITeam;
            ViewModel.SendSafetyTeam(CurrentNotification, team);
        }

        private void InitializeSafetyTeamMenu(ContextMenu contextMenu)
        {
            var teams = ViewModel.AvailableTeams;
            var content = ViewModel.GetNotificationContent(CurrentNotification);
            // Drops the team the notification already names, so it cannot be chosen again.
            if (content.Team != null)
            {
                teams = teams.Where(team => team.Id != content.Team.Id);
            }

            // Keeps item 0 and removes the rest, so teams from an earlier opening do not pile up.
            while (contextMenu.Items.Count > 1)
            {
                contextMenu.Items.RemoveAt(1);
            }

            // Reversing and then inserting at index 1 restores the order: A, B, C gives [x, C],
            // then [x, B, C], then [x, A, B, C].
            teams.Reverse().ForEach(team => contextMenu.Items.Insert(1, CreateMenuItem(team)));

        }

        private MenuItem CreateMenuItem(ITeam team)
        {
            // Order is appended only when not blank: Alpha with order 2 gives "Alpha (2)".
            var menuItem = new MenuItem()
            {
                Header = team.Name + (string.IsNullOrWhiteSpace(team.Order) ? "" : " (" + team.Order + ")"), 
                DataContext = team
            };
            menuItem.Click += SendSafetyTeam_OnClick;          
            return menuItem;
        }

        private void EvacuateClick(object sender, RoutedEventArgs e)
        {
            // Stored before the call so CurrentNotification reads this button's row.
            _currentContext = (FrameworkElement) sender;
            ViewModel.EvacuateWithConfirmation((UIElement) sender, CurrentNotification);
        }
    }

    [ExcludeFromCodeCoverage] //need to exclude this from code coverage, use GUI testing
    internal class TextToGridSpanConverter : System.Windows.Data.IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Null, blank or non-string text spans the integer parsed from the parameter, e.g.
            // parameter "3" gives 3; any other text spans 1.
            return string.IsNullOrWhiteSpace(value as string) ? int.Parse(parameter.ToString()) : 1;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }

    [ExcludeFromCodeCoverage] //need to exclude this from code coverage, use GUI testing
    internal abstract class CanShowButtonOnAlarmConverterBase : System.Windows.Data.IValueConverter
    {
        /// <summary>
        /// Visible for any ICM notification and for Altair only of type Unknown. Everything else,
        /// including values that are not NotificationItem, is Hidden, which keeps its layout space.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            var notificationItem = value as NotificationItem;
            if (notificationItem == null)
            {
                return Visibility.Hidden;
            }

            if (notificationItem.Notification is TelemetryNotificationModelIcm)
            {
                return Visibility.Visible;
            }

            var model = notificationItem.Notification as TelemetryNotificationModelAltair;
            if (model != null)
            {
                if (model.NotificationType.Equals(AltairNotificationType.Unknown))
                {
                    return Visibility.Visible;
                }
            }

            return Visibility.Hidden;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }

    /// <summary>
    /// Adds nothing, so it shows buttons exactly when the base does.
    /// </summary>
    [ExcludeFromCodeCoverage] //need to exclude this from code coverage, use GUI testing
    internal class CanSendSafetyTeamOnAlarmConverter : CanShowButtonOnAlarmConverterBase
    {
    }

    [ExcludeFromCodeCoverage] //need to exclude this from code coverage, use GUI testing
    internal class CanEvacuateOnAlarmConverter : CanShowButtonOnAlarmConverterBase
    {
    }
}
