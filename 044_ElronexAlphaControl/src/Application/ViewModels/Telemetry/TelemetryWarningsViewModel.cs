/*
 * Presents telemetry warnings as a sorted, filtered view and handles the user's responses to them.
 * The injected warnings collection is mirrored into NotificationItem wrappers: SetupWarningsList
 * adds and removes wrappers to match it and sets each ICM wrapper's pressure state. A
 * PeripheralChanged subscription copies changed cylinder pressures into the matching notifications
 * and rebuilds the list. The confirm, reminder and team actions update a notification and drop its
 * item; a new team opens an edit conductor, and _currentWarning carries the notification until
 * Accept or Cancel.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Linq;
using System.Windows.Data;

using Elronex.A2.Core.Telemetry;
using Elronex.AlphaControl.Application.ViewModels.Telemetry.Tiles;
using Elronex.AlphaControl.Domain.Extensions;
using Elronex.AlphaControl.Domain.Models;
using Elronex.AlphaControl.Foundation;
using Elronex.AlphaControl.Foundation.CaliburnMicro;
using Elronex.AlphaControl.Foundation.Extensions;
using Elronex.AlphaService.Telemetry;
using Elronex.AlphaService.Telemetry.Devices;
using Elronex.AlphaService.Telemetry.Devices.Peripherals;
using Elronex.Device.AlphaBase.Messages;
using Elronex.Library.Extensions;
using Elronex.Library;

namespace Elronex.AlphaControl.Application.ViewModels.Telemetry
{
    /// <summary>
    /// NonShared creation gives each importer its own instance, each with its own service
    /// subscription and wrapper list.
    /// </summary>
    [Export(typeof(TelemetryWarningsViewModel))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class TelemetryWarningsViewModel : ViewModelBase, IEditShell
    {
        private CollectionViewSource _viewSource;
        private readonly IServiceLocator _serviceLocator;
        /// <summary>
        /// Owned by the caller; this class only reads it and compares wrappers against it by
        /// reference.
        /// </summary>
        private readonly ObservableCollection<ITelemetryNotificationModel> _warnings;
        private ITelemetryService _telemetryService;
        private readonly NotifiableObservableCollection<NotificationItem> _notificationItems = new NotifiableObservableCollection<NotificationItem>();
        private Action _invalidationAction;
        /// <summary>
        /// The notification waiting for a new team; it is set when the edit conductor opens and
        /// consumed by Accept.
        /// </summary>
        private ITelemetryNotificationModel _currentWarning;

        [ImportingConstructor]
        public TelemetryWarningsViewModel(IServiceLocator serviceLocator, ITelemetryService telemetryService, ObservableCollection<ITelemetryNotificationModel> warnings, Action invalidationAction)
        {
            _serviceLocator = serviceLocator;
            _telemetryService = telemetryService;
            _warnings = warnings;
            _invalidationAction = invalidationAction;


            _viewSource = new CollectionViewSource {Source = _notificationItems};
            // The sort key is a property name given as a string, so it must match
            // NotificationItem's property exactly.
            _viewSource.SortDescriptions.Add(new SortDescription("OrderDate", ListSortDirection.Descending));
            _viewSource.Filter += (sender, args) =>
            {
                var alarm = ((NotificationItem) args.Item).Notification;
                // Only Warning-severity notifications marked IsShownInList pass; other wrappers
                // stay in _notificationItems but are hidden.
                args.Accepted = alarm.Severity == Severity.Warning && alarm.IsShownInList;
            };

            AttachToService();
            SetupWarningsList();
        }

        private void SetupWarningsList()
        {
            // Applies to ICM notifications only; other items keep their current state.
            Action<NotificationItem> setupItemAction = item =>
            {
                var icmNotification = item.Notification as TelemetryNotificationModelIcm;
                if (icmNotification == null)
                {
                    return;
                }

                var cylinder = icmNotification.Icm.Peripherals.OfType<ICylinder>().FirstOrDefault();
                var icm = _telemetryService.Icms.FirstOrDefault(icm1 => icm1.Id == icmNotification.Icm.Id);
                // A live ICM with the same Id in the service takes precedence: its presence turns
                // on the pressure circle, and its cylinder replaces the one copied into the
                // notification.
                if (icm != null)
                {
                    item.ShowPressureCircle = true;
                    var sensorCylinder = icm.Peripherals.OfType<ICylinder>().FirstOrDefault();
                    if (sensorCylinder != null)
                    {
                        cylinder = sensorCylinder;
                    }
                }

                if (cylinder == null)
                {
                    return;
                }

                // Maps the pressure alarm level onto the item state; any level other than Warning
                // or Alarm sets it to None.
                switch (TelemetryCylinderViewModel.GetPressureAlarm(cylinder))
                {
                    case PressureAlarm.Warning:
                        item.State = MemberInfoState.Warning;
                        break;
                    case PressureAlarm.Alarm:
                        item.State = MemberInfoState.Alarm;
                        break;
                    default:
                        item.State = MemberInfoState.None;
                        break;
                }
            };

            // Adds wrappers for warnings not yet wrapped. ToList materializes the query first
            // because its condition reads _notificationItems, which the ForEach then changes.
            _warnings.Where(notificationModel => _notificationItems.All(item => item.Notification != notificationModel)).ToList().ForEach(notificationModel => 
            {
                var newItem = new NotificationItem {Notification = notificationModel};
                setupItemAction(newItem);
                _notificationItems.Add(newItem);
            });

            // Removes wrappers whose notification is no longer in _warnings; ToList is needed
            // because removing from the collection being enumerated would throw.
            _notificationItems.Where(notification => _warnings.All(alarm => alarm != notification.Notification)).ToList().ForEach(notificationItem => _notificationItems.Remove(notificationItem));

            // Refreshes the pressure state of every remaining wrapper, so the items added above
            // pass through setupItemAction twice.
            _notificationItems.ForEach(setupItemAction);
        }

        private void AttachToService()
        {
            _telemetryService.PeripheralChanged += TelemetryServiceOnPeripheralChanged;
        }

        private void DetachFromService()
        {
            if (_telemetryService != null)
            {
                _telemetryService.PeripheralChanged -= TelemetryServiceOnPeripheralChanged;
            }
        }

        private void TelemetryServiceOnPeripheralChanged(IPeripheral sender, PropertyChangedEventArgs args)
        {
            var cylinder = sender as ICylinder;
            if (cylinder != null)
            {
                var propertyNameOfCurrentPressure = NameOf<ICylinder>.Property<IPressure>(p => p.CurrentPressure);
                var propertyNameOfMaxPressure = NameOf<ICylinder>.Property<IPressure>(p => p.MaxPressure);
                // Only changes to the current or maximum pressure trigger an update; other
                // cylinder property changes are ignored.
                if (args.PropertyName == propertyNameOfCurrentPressure ||
                    args.PropertyName == propertyNameOfMaxPressure)
                {
                    // Finds the ICM that owns the changed cylinder, then overwrites the cylinder
                    // of each warning for that ICM through a ToProtoBuf/FromProtoBuf round trip,
                    // so the notification's own copy carries the new pressures.
                    var senderIcm = _telemetryService.Icms.FirstOrDefault(icm => icm.Peripherals.Contains(sender));
                    if (senderIcm != null)
                    {
                        foreach (var warning in _warnings.OfType<TelemetryNotificationModelIcm>().Where(model => model.Icm.Id == senderIcm.Id))
                        {
                            var warningCylinder = warning.Icm.Peripherals.OfType<ICylinder>().FirstOrDefault();
                            if (warningCylinder != null)
                            {
                                warningCylinder.FromProtoBuf(cylinder.ToProtoBuf());
                            }
                        }
                    }

                    // Runs for every matching pressure change, even when no owning ICM was found.
                    Invalidate();
                }
            }
        }

        public override void Dispose(bool disposing, bool disposed)
        {
            DetachFromService();
            _telemetryService = null;
            _invalidationAction = null;
            _currentWarning = null;

            // Closing the edit slot disposes any open team editor. Because _currentWarning is
            // already cleared, no pending confirmation remains.
            ActivateEditViewModel(null);
            base.Dispose(disposing, disposed);
        }

        #region Properties

        public ICollectionView Warnings
        {
            get { return _viewSource.View; }
        }

        public IEnumerable<ITeam> AvailableTeams
        {
            get
            {
                // Sorted again on every read. Teams whose Mission equals the fixed identifier
                // string come first, then teams are ordered by Name. Example: if only teamA has
                // that mission, the keys are 0 and 1, giving -1, so teamA comes first; teams with
                // equal keys fall back to comparing their names.
                return
                    _telemetryService.Teams.Sort(
                        (teamA, teamB) =>
                        {
                            var missionComparison = (teamA.Mission == "{00000000-0000-0000-0000-000000000003}"
                                                        ? 0
                                                        : 1) -
                                                    (teamB.Mission == "{00000000-0000-0000-0000-000000000003}"
                                                        ? 0
                                                        : 1);
                            if (missionComparison != 0)
                            {
                                return missionComparison;
                            }

                            return teamA.Name.CompareTo(teamB.Name);
                        });
            }
        }

        public object EditViewModel { get; private set; }

        #endregion

        #region Actions

        /// <summary>
        /// Rebuilds the wrapper list from _warnings, then calls the injected invalidation action so
        /// the owner can react.
        /// </summary>
        public void Invalidate()
        {
            SetupWarningsList();
            _invalidationAction();
        }

        public void InvalidateReminders(IEnumerable<ITelemetryNotificationModel> warning)
        {
            // DeferRefresh holds back the view's re-sort and re-filter until the using block ends.
            // AddItem only announces existing wrappers again, matched by Id; warnings without a
            // wrapper are skipped.
            using (_viewSource.DeferRefresh())
            {
                warning.ForEach(AddItem);
            }
        }

        public void ConfirmNotification(ITelemetryNotificationModel warning)
        {
            if (warning == null)
            {
                return;
            }

            Logger.Info("Notification {0}: Confirmed / {1}", warning.Id, warning.Message);

            // The model is confirmed first, then its wrapper is dropped from the view by Id, then
            // the invalidation action runs if it is still set.
            warning.Confirm();
            RemoveItem(warning);

            if (_invalidationAction != null)
            {
                _invalidationAction();
            }
        }

        public void Confirm(NotificationItem notificationItem)
        {
            // Guards the UI entry point against a missing item or an item without a notification.
            if (notificationItem == null || notificationItem.Notification == null)
            {
                return;
            }

            ConfirmNotification(notificationItem.Notification);
        }

        public void StartReminder(ITelemetryNotificationModel warning, int offsetInMinutes)
        {
            if (warning == null)
            {
                return;
            }

            // Local time plus the offset: an offset of 15 at 10:00 gives 10:15. IsReminded is
            // reset so the reminder can fire again.
            var time = DateTime.Now.AddMinutes(offsetInMinutes);
            Logger.Info("Notification {0}: Starting reminder (+{1} = {2}) / {3}", warning.Id, offsetInMinutes, time, warning.Message);

            warning.RemindAt = time;
            warning.IsReminded = false;
            // Drops the wrapper by Id, then rebuilds the list through Invalidate.
            RemoveItem(warning);

            Invalidate();
        }

        public void SendSafetyTeam(ITelemetryNotificationModel warning, ITeam teamToSend)
        {
            var notification = warning as TelemetryNotificationModelIcm;

            // Only ICM notifications can receive a team; any other type returns with nothing
            // changed.
            if (notification == null)
            {
                return;
            }

            // With no team, the notification is not confirmed here: a new-team editor opens and
            // Accept confirms it later. With a team, the team is sent and the notification is
            // confirmed at once.
            if (teamToSend == null)
            {
                CreateNewSafetyTeamAndSend(notification);
            } 
            else
            {
                SendSafetyTeamToIcm(notification, teamToSend);
                ConfirmNotification(warning);
            }
        }

        public void Cancel()
        {
            // Closes the editor without confirming, so the notification stays in the list.
            ActivateEditViewModel(null);
            _currentWarning = null;
        }

        public void Accept()
        {
            // The finally block closes the editor even when ApplyData throws; the exception still
            // propagates and the notification stays unconfirmed.
            try
            {
                var conductor = EditViewModel as TelemetryTeamEditConductor;
                if (conductor != null)
                {
                    conductor.ApplyData();
                    Logger.Info("Notification {0}: Sending safety team ({1}) / {2}", _currentWarning.Id, conductor.GetData().Name, _currentWarning.Message);

                    ConfirmNotification(_currentWarning);
                    _currentWarning = null;
                }
            }
            finally
            {
                ActivateEditViewModel(null);
            }
        }
        
        #endregion

        #region Helpers
        
        private void RemoveItem(ITelemetryNotificationModel warning)
        {
            // Matches by Id through Equals rather than by reference, so a different model instance
            // with the same Id drops the same wrapper.
            var removeItem = _notificationItems.FirstOrDefault(item => item.Notification != null && Equals(item.Notification.Id, warning.Id));
            if (removeItem != null)
            {
                _notificationItems.DoNotifyCollectionChangeRemove(removeItem, _notificationItems.IndexOf(removeItem));
            }
        }

        private void AddItem(ITelemetryNotificationModel warning)
        {
            var addItem = _notificationItems.FirstOrDefault(item => Equals(item.Notification.Id, warning.Id));
            if (addItem != null)
            {
                _notificationItems.DoNotifyCollectionChangeAdd(addItem, _notificationItems.IndexOf(addItem));
            }
        }

        private void ActivateEditViewModel(object viewModel)
        {
            // Returns early only when both the current and the requested view model are null;
            // otherwise the current one is disposed if it implements IDisposable.
            if (EditViewModel == viewModel && EditViewModel == null)
            {
                return;
            }

            (EditViewModel as IDisposable)?.Dispose();
            EditViewModel = viewModel;

            // An IEditChild is given this instance as its EditShell before the change is
            // announced.
            if (EditViewModel is IEditChild child) child.EditShell = this;
            NotifyOfPropertyChange(() => EditViewModel);
        }

        private void SendSafetyTeamToIcm(TelemetryNotificationModelIcm notification, ITeam teamToSend)
        {
            Logger.Info("Notification {0}: Sending safety team ({1}) / {2}", notification.Id, teamToSend.Name, notification.Message);

            // Sets the team's Mission to the same fixed identifier string that AvailableTeams
            // sorts on and gives it the notification team's location. The description is the
            // notification team's name followed by the ICM display name in parentheses.
            teamToSend.Mission = "{00000000-0000-0000-0000-000000000003}";
            teamToSend.Location = notification.Team.Location;
            teamToSend.Description = string.Format("{0} ({1})", notification.Team.Name, notification.Icm.GetNameForDisplay());

            // Sectors are found by whether they contain each team's Id; either lookup yields null
            // when the team is in no sector.
            var sectorOfNotification =
                _telemetryService.Sectors.FirstOrDefault(sector => sector.Teams.Contains(notification.Team.Id));
            var sectorOfTeamToSend =
                _telemetryService.Sectors.FirstOrDefault(sector => sector.Teams.Contains(teamToSend.Id));

            // The team moves into the sector of the notification's team only when both teams are
            // in a sector and the sectors differ.
            if (sectorOfNotification != sectorOfTeamToSend && sectorOfTeamToSend != null && sectorOfNotification != null)
            {
                sectorOfTeamToSend.RemoveTeam(teamToSend);
                sectorOfNotification.AddTeam(teamToSend);
            }
        }

        private void CreateNewSafetyTeamAndSend(TelemetryNotificationModelIcm notification)
        {
            Logger.Info("Notification {0}: Creating safety team (new team) / {1}", notification.Id, notification.Message);

            var teamEditConductor = new TelemetryTeamEditConductor(new TelemetryTeamEditConductorFactory(_serviceLocator, _telemetryService), _serviceLocator, _telemetryService);

            // The conductor's first TelemetryTeamEditViewModel is prefilled with the same mission,
            // location and description that SendSafetyTeamToIcm sets on an existing team.
            var safetyTeamData = teamEditConductor.Items.FirstOfTypeOrNull<TelemetryTeamEditViewModel>();
            safetyTeamData.Mission = "{00000000-0000-0000-0000-000000000003}";
            safetyTeamData.Location = notification.Team.Location;
            safetyTeamData.Description = string.Format("{0} ({1})", notification.Team.Name, notification.Icm.GetNameForDisplay());

            var sectorOfNotification =
                _telemetryService.Sectors.FirstOrDefault(sector => sector.Teams.Contains(notification.Team.Id));

            // The new team is placed in the notification team's sector by name, or gets no sector
            // name when that team is in none.
            safetyTeamData.SectorName = sectorOfNotification == null ? null : sectorOfNotification.Name;

            // Stored before the editor opens so that Accept knows which notification to confirm;
            // Cancel clears it.
            _currentWarning = notification;
            ActivateEditViewModel(teamEditConductor);
        }

        #endregion
        
    }
}
