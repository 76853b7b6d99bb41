using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

using Elronex.AlphaControl.Application.ViewModels.Telemetry;
using Elronex.AlphaControl.Domain.Models;
using Elronex.AlphaService.Telemetry;
using Elronex.Library.Extensions;

namespace Elronex.AlphaControl.Presentation.Views.Telemetry
{
    /// <summary>
    /// Interaction logic for <see cref="TelemetryWarningsView"/>.
    /// </summary>
    public partial class TelemetryWarningsView : UserControl
    {
        /// <summary>
        /// String token for the safety team context menu.
        /// </summary>
        private const string SafetyTeamMenuName = "SafetyTeamMenu";

        /// <summary>
        /// References the element last clicked, which has the context menu attached.
        /// </summary>
        private FrameworkElement _currentContext;

        /// <summary>
        /// Initializes a new instance of the <see cref="TelemetryWarningsView"/> class.
        /// </summary>
        public TelemetryWarningsView()
        {
            // Loads the XAML content; the named elements and the context menus must exist before
            // any click handler runs.
            InitializeComponent();
        }

        /// <summary>
        /// Gets the view model.
        /// </summary>
        /// <value>
        /// The view model.
        /// </value>
        private TelemetryWarningsViewModel ViewModel
        {
            get { return DataContext as TelemetryWarningsViewModel; }
        }

        /// <summary>
        /// Gets the current notification corresponding to the <see cref="_currentContext"/>.
        /// </summary>
        /// <value>
        /// The current notification.
        /// </value>
        private ITelemetryNotificationModel CurrentNotification
        {
            get
            {
                return ((_currentContext.DataContext as NotificationItem)?.Notification);
            }
        }

        /// <summary>
        /// Remembers the clicked element so the menu item handlers can find its notification. The
        /// sender must have a ContextMenu attached. The safety team menu is rebuilt on every open
        /// so it lists the current teams.
        /// </summary>
        private void ButtonBase_OnClick(object sender, System.Windows.RoutedEventArgs e)
        {
            _currentContext = (FrameworkElement)sender;
            if (_currentContext.ContextMenu.Name == SafetyTeamMenuName)
            {
                InitializeSafetyTeamMenu(_currentContext.ContextMenu);
            }
            _currentContext.ContextMenu.IsOpen = true;
        }

        /// <summary>
        /// The menu item Tag must be a numeric string, because int.Parse throws on anything else.
        /// </summary>
        private void StartReminder_OnClick(object sender, System.Windows.RoutedEventArgs e)
        {
            var item = sender as MenuItem;
            ViewModel.StartReminder(CurrentNotification, int.Parse((string)item.Tag));
        }

        /// <summary>
        /// Each team item carries its team as DataContext, set in CreateMenuItem.
        /// </summary>
        private void SendSafetyTeam_OnClick(object sender, System.Windows.RoutedEventArgs e)
        {
            var item = sender as MenuItem;
            var menuItemDataContext = item.DataContext as ITeam;

            ViewModel.SendSafetyTeam(CurrentNotification, menuItemDataContext);
        }

        /// <summary>
        /// Generated team items are removed on close so they do not pile up across openings.
        /// </summary>
        private void ContextMenu_OnClosed(object sender, System.Windows.RoutedEventArgs e)
        {
            if (((ContextMenu)sender).Name == SafetyTeamMenuName)
            {
                ResetSafetyTeamMenu((ContextMenu)sender);
            }
        }

        /// <summary>
        /// Initializes the safety team menu after click.
        /// </summary>
        /// <param name="contextMenu">The context menu.</param>
        private void InitializeSafetyTeamMenu(ContextMenu contextMenu)
        {
            // Clears any items left from an earlier opening before new ones are inserted.
            ResetSafetyTeamMenu(contextMenu);

            IEnumerable<ITeam> teams = ViewModel.AvailableTeams;
            var icmNotification = CurrentNotification as TelemetryNotificationModelIcm;
            if (icmNotification != null && icmNotification.Team != null)
            {
                // Leaves out the team already assigned to an ICM notification, so it cannot be
                // chosen a second time.
                teams = teams.Where(team => team.Id != icmNotification.Team.Id);
            }

            // The separator is made visible first; if no team is inserted, it stays at index 1 and
            // is collapsed again below.
            var separator = (contextMenu.Items[1] as Separator);
            if (separator != null)
            {
                separator.Visibility = System.Windows.Visibility.Visible;
            }
            // Inserting each team at index 1, in reverse order, keeps the teams in their original
            // order after the first item. For teams A, B the menu becomes [item0, A, B, separator,
            // ...].
            teams.Reverse().ForEach(team => contextMenu.Items.Insert(1, CreateMenuItem(team)));
            // The separator is still at index 1 only when no team was inserted. Collapsing it then
            // avoids a separator with nothing above it.
            separator = (contextMenu.Items[1] as Separator);
            if (separator != null)
            {
                separator.Visibility = System.Windows.Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Resets the menu items in the context menu by removing them.
        /// </summary>
        /// <param name="contextMenu">The context menu.</param>
        private void ResetSafetyTeamMenu(ContextMenu contextMenu)
        {
            // Removes everything between the first item and the first Separator. The menu must
            // have a Separator after its first item for this loop to stop.
            while (!(contextMenu.Items[1] is Separator))
            {
                var menuItem = contextMenu.Items[1] as MenuItem;
                if (menuItem != null)
                {
                    // Detaches the handler so the removed item no longer refers to this view.
                    menuItem.Click -= SendSafetyTeam_OnClick;
                }
                contextMenu.Items.RemoveAt(1);
            }
        }

        private MenuItem CreateMenuItem(ITeam team)
        {
            var menuItem = new MenuItem()
            {
                Header = team.Name + " (" + team.Order + ")",
                DataContext = team
            };
            menuItem.Click += SendSafetyTeam_OnClick;
            return menuItem;
        }
    }
}
