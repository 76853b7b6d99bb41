/*
 * Mirrors a caller-owned alarm collection into a filtered, newest-first list of notification items
 * and lets the operator act on each alarm. SetupAlarmsList keeps the item list in step with the
 * alarms, and every action ends in Invalidate, which rebuilds the list and calls the owner's
 * callback. Cylinder pressure changes from the telemetry service are copied into matching alarms'
 * ICMs before the list is rebuilt. The alarm actions are confirm, remind later, send an existing
 * or new safety team, and evacuate after a confirmation popup. Creating a new team is a two-step
 * flow: CreateNewSafetyTeamAndSend remembers the alarm and opens an editor, and Accept or Cancel
 * then finishes it.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Linq;
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Data;
using Caliburn.Micro;
using Elronex.A2.Core.Telemetry;
using Elronex.AlphaControl.Application.Messages;
using Elronex.AlphaControl.Application.ViewModels.Telemetry.Tiles;
using Elronex.AlphaControl.Domain.Extensions;
using Elronex.AlphaControl.Domain.Models;
using Elronex.AlphaControl.Foundation;
using Elronex.AlphaControl.Foundation.Extensions;
using Elronex.AlphaControl.Properties;
using Elronex.AlphaControl.Services;
using Elronex.AlphaService.Telemetry;
using Elronex.AlphaService.Telemetry.Devices;
using Elronex.AlphaService.Telemetry.Devices.Handhelds;
using Elronex.AlphaService.Telemetry.Devices.Peripherals;
using Elronex.AlphaService.Telemetry.Helper;
using Elronex.AlphaService.Telemetry.Messages;
using Elronex.Device.AlphaBase.Messages;
using Elronex.Library;
using Elronex.Library.Extensions;
using Elronex.ServiceBus;
using Elronex.Theme.Controls.Popups;

#endregion Using Directives

namespace Elronex.AlphaControl.Application.ViewModels.Telemetry
{
    /// <summary>
    /// MEF export with a non-shared creation policy, so each import gets its own instance and its
    /// own subscription to the service.
    /// </summary>
    [Export(typeof (TelemetryAlarmsViewModel))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class TelemetryAlarmsViewModel : ViewModelBase, IEditShell
    {
        /// <summary>
        /// Mission value written onto teams dispatched for an alarm; AvailableTeams also uses it to
        /// sort such teams ahead of all others.
        /// </summary>
        private const string SafetyMission = "{00000000-0000-0000-0000-000000000003}";

        private readonly IServiceLocator _serviceLocator;
        /// <summary>
        /// One wrapper per alarm, holding the notification plus its computed pressure display
        /// state; SetupAlarmsList adds and removes entries here.
        /// </summary>
        private readonly NotifiableObservableCollection<NotificationItem> _notificationItems = new NotifiableObservableCollection<NotificationItem>();
        /// <summary>
        /// Supplied by the caller and only read in this class; list membership follows it by
        /// reference.
        /// </summary>
        private readonly ObservableCollection<ITelemetryNotificationModel> _alarms;
        /// <summary>
        /// Filtered and sorted view over _notificationItems, exposed to the view through Alarms.
        /// </summary>
        private readonly CollectionViewSource _viewSource;
        private ITelemetryService _telemetryService;
        /// <summary>
        /// Owner's refresh callback, run at the end of every Invalidate; cleared on Dispose.
        /// </summary>
        private Action _invalidationAction;
        /// <summary>
        /// Alarm waiting for a new safety team: set by CreateNewSafetyTeamAndSend, confirmed and
        /// cleared by Accept, dropped by Cancel.
        /// </summary>
        private ITelemetryNotificationModel _currentAlarm;

        /// <summary>
        /// Resolved on every access rather than cached.
        /// </summary>
        private IEventAggregator Messenger { get { return _serviceLocator.Resolve<IEventAggregator>(); } }

        [ImportingConstructor]
        public TelemetryAlarmsViewModel(IServiceLocator serviceLocator, ITelemetryService telemetryService, ObservableCollection<ITelemetryNotificationModel> alarms, Action invalidationAction)
        {
            _serviceLocator = serviceLocator;
            _telemetryService = telemetryService;
            _alarms = alarms;
            _invalidationAction = invalidationAction;

            // The handler stays attached until Dispose calls DetachFromService.
            AttachToService();
            _viewSource = new CollectionViewSource
            {
                Source = _notificationItems
            };
            // Hidden items stay in _notificationItems; only alarms with Severity.Alarm and
            // IsShownInList set pass the filter, so a warning or an alarm with IsShownInList false
            // is not shown.
            _viewSource.Filter += (sender, args) =>
            {
                ITelemetryNotificationModel model = ((NotificationItem) args.Item).Notification;
                args.Accepted = model.Severity == Severity.Alarm && model.IsShownInList;
            };
            // Descending OrderDate puts the newest notification at the top.
            _viewSource.SortDescriptions.Add(new SortDescription(NameOf<NotificationItem>.Property(p => p.OrderDate), ListSortDirection.Descending));
            SetupAlarmsList();
        }

        private void AttachToService()
        {
            _telemetryService.PeripheralChanged += TelemetryServiceOnPeripheralChanged;
        }
        private void DetachFromService()
        {
            // Dispose sets _telemetryService to null after detaching, so this guard keeps a
            // repeated detach from throwing.
            if (_telemetryService != null)
            {
                _telemetryService.PeripheralChanged -= TelemetryServiceOnPeripheralChanged;
            }
        }

        public bool IsReplay
        {
            // Replay mode is detected only from the runtime type of the service.
            get { return _telemetryService is ITelemetryReplay; }
        }

        /// <summary>
        /// Only the ICM and Altair notification types carry an ICM and a team; any other type
        /// yields an empty content with no Model, whose IsValid is false, and callers use that to
        /// do nothing.
        /// </summary>
        public NotificationContent GetNotificationContent(ITelemetryNotificationModel currentNotification)
        {
            TelemetryNotificationModelIcm icmNotification = currentNotification as TelemetryNotificationModelIcm;
            if (icmNotification != null)
            {
                return new NotificationContent
                {
                    Model = currentNotification,
                    Icm = icmNotification.Icm,
                    Team = icmNotification.Team
                };
            }
            var altairNotification = currentNotification as TelemetryNotificationModelAltair;
            if (altairNotification != null)
            {
                return new NotificationContent
                {
                    Model = currentNotification,
                    Icm = altairNotification.Icm,
                    Team = altairNotification.Team
                };
            }
            return new NotificationContent();
        }

        /// <summary>
        /// Reacts only to CurrentPressure or MaxPressure changes on a cylinder; other peripherals
        /// and properties are ignored.
        /// </summary>
        private void TelemetryServiceOnPeripheralChanged(IPeripheral sender, PropertyChangedEventArgs args)
        {
            ICylinder cylinder = sender as ICylinder;
            if (cylinder != null)
            {
                string notificationCurrentPressure = NameOf<ICylinder>.Property(p => p.CurrentPressure);
                string notificationMaxPressure = NameOf<ICylinder>.Property(p => p.MaxPressure);

                if (args.PropertyName == notificationCurrentPressure || args.PropertyName == notificationMaxPressure)
                {
                    // The owning ICM is found by checking each ICM's peripherals for this exact
                    // cylinder instance.
                    IIcm senderIcm = _telemetryService.Icms.FirstOrDefault(icm => icm.Peripherals.Contains(sender));
                    if (senderIcm != null)
                    {
                        // Every alarm whose ICM id matches the owner is updated, so several alarms
                        // for one ICM all receive the new values.
                        foreach (TelemetryNotificationModelIcm model in _alarms.OfType<TelemetryNotificationModelIcm>().Where(model => model.Icm.Id == senderIcm.Id))
                        {
                            var targetCylinder = model.Icm.Peripherals.OfType<ICylinder>().FirstOrDefault();
                            if (targetCylinder != null)
                            {
                                // A protobuf round trip loads the live cylinder's state into the
                                // alarm's own cylinder object, so the alarm's ICM shows the
                                // current pressures.
                                targetCylinder.FromProtoBuf(cylinder.ToProtoBuf());
                            }
                        }
                    }
                    // Runs even when no owning ICM was found, so any matching pressure change
                    // rebuilds the list and notifies the owner.
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// Detaches first, clears references, then disposes any open editor through
        /// ActivateEditViewModel(null) before the base dispose.
        /// </summary>
        public override void Dispose(bool disposing, bool disposed)
        {
            DetachFromService();
            _telemetryService = null;
            _invalidationAction = null;
            _currentAlarm = null;
            ActivateEditViewModel(null);
            base.Dispose(disposing, disposed);
        }

        public ICollectionView Alarms
        {
            get { return _viewSource.View; }
        }

        /// <summary>
        /// Only teams with at least one ICM are listed, read under the service's read lock. Teams
        /// carrying SafetyMission score 0 and the rest score 1, so a safety team against a normal
        /// one compares as 0 - 1 = -1 and sorts first. Teams with equal scores are ordered by name
        /// with LogicalStringComparer.
        /// </summary>
        public IEnumerable<ITeam> AvailableTeams
        {
            get
            {
                using (_telemetryService.ReadLock.Acquire())
                {
                    return _telemetryService.Teams.Where(team => _telemetryService.GetIcmsOfTeam(team).Any())
                        .Sort((teamA, teamB) =>
                        {
                            int scoreA = teamA.Mission == SafetyMission ? 0 : 1;
                            int scoreB = teamB.Mission == SafetyMission ? 0 : 1;

                            if (scoreA != scoreB)
                            {
                                return scoreA - scoreB;
                            }

                            return LogicalStringComparer.Default.Compare(teamA.Name, teamB.Name);
                        });
                }
            }
        }

        #region IEditShell

        /// <summary>
        /// Changed only through ActivateEditViewModel, which also raises the property change.
        /// </summary>
        public object EditViewModel { get; private set; }

        #endregion IEditShell

        /// <summary>
        /// Rebuilds the items before calling the owner, so the owner sees the updated list.
        /// </summary>
        public void Invalidate()
        {
            SetupAlarmsList();
            _invalidationAction();
        }

        public void GoBack()
        {
            // Closing is left to whoever handles the published message.
            Messenger.Publish(new TelemetryCloseAlarmsMessage());
        }
        /// <summary>
        /// A null alarm is ignored. The alarm is logged and confirmed. For lack-of-motion or manual
        /// alarms from an ICM, the pass-alarm acknowledgement is also sent to the device. The
        /// alarm's item is then removed and the list rebuilt.
        /// </summary>
        public void ConfirmNotification(ITelemetryNotificationModel alarm)
        {
            if (alarm != null)
            {
                Logger.Info("Alarm {0}: Confirmed / {1}", alarm.Id, alarm.Message);

                alarm.Confirm();
                var notification = alarm as TelemetryNotificationModelIcm;
                if (notification != null && notification.NotificationType.IsIn(IcmNotificationType.LackOfMotionAlarm, IcmNotificationType.ManualAlarm))
                {
                    SendManualAckToIcm(notification.Icm);
                }
                NotificationItem confirmedItem = _notificationItems.FirstOrDefault(item => item.Notification.Id == alarm.Notification.Id);
                if (confirmedItem != null) _notificationItems.Remove(confirmedItem);
                Invalidate();
            }
        }
        /// <summary>
        /// Entry point for list items; ignores a null item or an item without a notification.
        /// </summary>
        public void Confirm(NotificationItem item)
        {
            if (item != null && item.Notification != null)
            {
                ConfirmNotification(item.Notification);
            }
        }

        /// <summary>
        /// The reminder time is now plus the offset, so an offset of 15 at 10:00 gives RemindAt
        /// 10:15; IsReminded is reset to false for the new time.
        /// </summary>
        public void StartReminder(ITelemetryNotificationModel alarm, int offsetInMinutes)
        {
            DateTime DateTime = DateTime.Now.AddMinutes(offsetInMinutes);
            Logger.Info("Alarm {0}: Starting reminder (+{1} = {2}) / {3}", alarm.Id, offsetInMinutes, DateTime, alarm.Message);

            alarm.RemindAt = DateTime;
            alarm.IsReminded = false;
            Invalidate();
        }

        /// <summary>
        /// An invalid content does nothing. With no team given, an editor opens to create one, and
        /// the alarm is confirmed later in Accept. With an existing team, it is dispatched and the
        /// alarm is confirmed at once.
        /// </summary>
        public void SendSafetyTeam(ITelemetryNotificationModel alarm, ITeam teamToSend)
        {
            NotificationContent notification = GetNotificationContent(alarm);
            if (notification.IsValid == false)
            {
                return;
            }

            if (teamToSend == null)
            {
                CreateNewSafetyTeamAndSend(notification);
            }
            else
            {
                SendSafetyTeamToIcm(notification, teamToSend);
                ConfirmNotification(alarm);
            }
        }

        /// <summary>
        /// Nothing changes until the user answers yes in the popup; the no action is null.
        /// </summary>
        public void EvacuateWithConfirmation(UIElement placementTarget, ITelemetryNotificationModel currentNotification)
        {
            NotificationContent notification = GetNotificationContent(currentNotification);
            if (notification.IsValid == false)
            {
                return;
            }

            // The team is looked up by id among the service's teams. When found, the whole team is
            // evacuated; otherwise only the notification's ICM is.
            ITeam teamToEvacuate = notification.Team != null ? _telemetryService.Teams.FirstOrDefault(team => team.Id == notification.Team.Id) : null;
            if (teamToEvacuate != null)
            {
                Action action = () =>
                {
                    // Only ICMs whose CanEvacuate is true get their evacuation state set to
                    // REQUESTED.
                    _telemetryService.GetIcmsOfTeam(teamToEvacuate)
                        .Where(icm => icm.CanEvacuate)
                        .ForEach(icm => icm.Evacuation = TelemetryStateIcmEvacuation.REQUESTED);

                    Logger.Info("Alarm {0}: Evacuate team {1} ({2})", notification.Model.Id, teamToEvacuate.Name, notification.Model.Message);

                    ConfirmNotification(notification.Model);
                };
                ShowConfirmation(placementTarget, Resources.TelemetryConfirmEvacuateTeamHeader, string.Format(Resources.TelemetryConfirmEvacuateTeamMessage, teamToEvacuate.Name), action, null);
            }
            else
            {
                Action action = () =>
                {
                    IIcm icmToEvacuate = notification.Icm;
                    if (icmToEvacuate != null)
                    {
                        // Matching by id sets the state on the service's own ICM object rather
                        // than on the notification's copy.
                        _telemetryService.Icms.Where(icm => icm.Id == icmToEvacuate.Id && icm.CanEvacuate)
                            .ForEach(icm => icm.Evacuation = TelemetryStateIcmEvacuation.REQUESTED);

                        Logger.Info("Alarm {0}: Evacuate icm {1} ({2})", notification.Model.Id, icmToEvacuate.GetNameForDisplay(), notification.Model.Message);
                    }
                    // The alarm is confirmed even when the notification has no ICM to evacuate.
                    ConfirmNotification(notification.Model);
                };

                ShowConfirmation(placementTarget, Resources.TelemetryConfirmEvacuateIcmHeader, string.Format(Resources.TelemetryConfirmEvacuateIcmMessage, notification.Icm.GetNameForDisplay()), action, null);
            }
        }

        #region IEditShell

        /// <summary>
        /// The editor is disposed and the pending alarm is forgotten, so the alarm stays
        /// unconfirmed.
        /// </summary>
        public void Cancel()
        {
            ActivateEditViewModel(null);
            _currentAlarm = null;
        }
        /// <summary>
        /// Applies the editor's team data, then logs and confirms the pending alarm. The finally
        /// block closes the editor even if ApplyData throws, and any editor that is not a team
        /// editor is simply closed.
        /// </summary>
        public void Accept()
        {
            try
            {
                var editViewModel = EditViewModel as TelemetryTeamEditConductor;
                if (editViewModel != null)
                {
                    editViewModel.ApplyData();

                    Logger.Info("Alarm {0}: Sending safety team ({1}) / {2}", _currentAlarm.Id, editViewModel.GetData().Name, _currentAlarm.Message);
                    ConfirmNotification(_currentAlarm);

                    _currentAlarm = null;
                }
            }
            finally
            {
                ActivateEditViewModel(null);
            }
        }

        #endregion IEditShell

        /// <summary>
        /// Looks the item up by the alarm's notification id; does nothing when no item matches.
        /// </summary>
        private void RemoveItem(ITelemetryNotificationModel alarm)
        {
            NotificationItem item = _notificationItems.FirstOrDefault(i => i.Notification.Id == alarm.Notification.Id);
            if (item != null)
            {
                _notificationItems.DoNotifyCollectionChangeRemove(item, _notificationItems.IndexOf(item));
            }
        }

        /// <summary>
        /// Same lookup as RemoveItem; does nothing when no item matches.
        /// </summary>
        private void AddItem(ITelemetryNotificationModel alarm)
        {
            NotificationItem item = _notificationItems.FirstOrDefault(i => i.Notification.Id == alarm.Notification.Id);
            if (item != null)
            {
                _notificationItems.DoNotifyCollectionChangeAdd(item, _notificationItems.IndexOf(item));
            }
        }

        /// <summary>
        /// The early return happens only when both the current and the new editor are null.
        /// Otherwise the current editor is disposed if it is disposable, the new one is stored and
        /// handed this shell if it is an IEditChild, and the change is announced.
        /// </summary>
        private void ActivateEditViewModel(object viewModel)
        {
            if ((EditViewModel == viewModel) && (EditViewModel == null))
            {
                return; // Nothing to do!
            }

            var disposable = EditViewModel as IDisposable;
            if (disposable != null)
            {
                disposable.Dispose();
            }

            EditViewModel = viewModel;
            var editChild = EditViewModel as IEditChild;
            if (editChild != null)
            {
                editChild.EditShell = this;
            }
            NotifyOfPropertyChange(() => EditViewModel);
        }

        /// <summary>
        /// Works in three passes: add items for alarms without one, drop items whose alarm left
        /// _alarms, then recompute every item's state. Matching is by reference.
        /// </summary>
        private void SetupAlarmsList()
        {
            // Only ICM alarms are touched. The live cylinder of the service ICM with the same id
            // is preferred over the alarm's own copy, and the pressure circle is shown only when
            // that live ICM exists. When no cylinder is found, State keeps its previous value.
            var setupItemAction = new Action<NotificationItem>(item =>
            {
                TelemetryNotificationModelIcm icmNotification = item.Notification as TelemetryNotificationModelIcm;
                if (icmNotification == null)
                {
                    return;
                }

                ICylinder cylinder = icmNotification.Icm.Peripherals.OfType<ICylinder>().FirstOrDefault();

                IIcm senderIcm = _telemetryService.Icms.FirstOrDefault(icm => icm.Id == icmNotification.Icm.Id);
                if (senderIcm != null)
                {
                    item.ShowPressureCircle = true;
                    var senderCylinder = senderIcm.Peripherals.OfType<ICylinder>().FirstOrDefault();
                    if (senderCylinder != null)
                    {
                        cylinder = senderCylinder;
                    }
                }

                if (cylinder != null)
                {
                    PressureAlarm pressureAlarm = TelemetryCylinderViewModel.GetPressureAlarm(cylinder);
                    // Maps the cylinder's pressure level onto the item state; any value other than
                    // Warning or Alarm becomes None.
                    switch (pressureAlarm)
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
                }
            });
            //Add nonexistent alarms
            _alarms.Where(notificationModel => _notificationItems.All(item => item.Notification != notificationModel))
                .ToList().ForEach(notificationModel =>
                {
                    var item = new NotificationItem
                    {
                        Notification = notificationModel
                    };
                    setupItemAction(item);
                    _notificationItems.Add(item);
                });

            //Remove alarms that does not currently exist
            _notificationItems.Where(notification => _alarms.All(alarm => alarm != notification.Notification))
                .ToList().ForEach(notificationItem =>
                {
                    _notificationItems.Remove(notificationItem);
                });

            //Recalculate items
            _notificationItems.ForEach(setupItemAction);
        }

        /// <summary>
        /// The changes are made between LockVersion and UnlockVersionAndUpdate, and the finally
        /// block unlocks and stamps the team with the service's system time even on an exception.
        /// </summary>
        private void SendSafetyTeamToIcm(NotificationContent notification, ITeam teamToSend)
        {
            Logger.Info("Alarm {0}: Sending safety team ({1}) / {2}", notification.Model.Id, teamToSend.Name, notification.Model.Message);

            teamToSend.LockVersion();
            try
            {
                teamToSend.Mission = SafetyMission;

                if (notification.Team != null)
                {
                    teamToSend.Location = notification.Team.Location;
                    // For example, an alarm team named Alpha with an ICM displayed as Unit 3 gives
                    // the description "Alpha (Unit 3)".
                    teamToSend.Description = string.Format("{0} ({1})", notification.Team.Name, notification.Icm.GetNameForDisplay());
                }

                ISector senderSector = _telemetryService.Sectors.FirstOrDefault(sector => notification.Team != null && sector.Teams.Contains(notification.Team.Id));
                ISector targetSector = _telemetryService.Sectors.FirstOrDefault(sector => sector.Teams.Contains(teamToSend.Id));
                // The team moves into the alarm team's sector only when both sectors are known and
                // differ.
                if (senderSector != targetSector && targetSector != null && senderSector != null)
                {
                    targetSector.RemoveTeam(teamToSend);
                    senderSector.AddTeam(teamToSend);
                }
            }
            finally
            {
                teamToSend.UnlockVersionAndUpdate(_telemetryService.SystemTime);
            }
        }
        /// <summary>
        /// Prefills a new team editor the same way SendSafetyTeamToIcm changes an existing team; no
        /// team exists until Accept applies the editor.
        /// </summary>
        private void CreateNewSafetyTeamAndSend(NotificationContent notification)
        {
            Logger.Info("Alarm {0}: Creating safety team (new team) / {1}", notification.Model.Id, notification.Model.Message);

            var teamEdit = new TelemetryTeamEditConductor(new TelemetryTeamEditConductorFactory(_serviceLocator, _telemetryService), _serviceLocator, _telemetryService);
            var editViewModel = teamEdit.Items.FirstOfTypeOrNull<TelemetryTeamEditViewModel>();
            editViewModel.Mission = SafetyMission;
            if (notification.Team != null)
            {
                editViewModel.Location = notification.Team.Location;
                editViewModel.Description = string.Format("{0} ({1})", notification.Team.Name, notification.Icm.GetNameForDisplay());
            }

            ISector teamSector = _telemetryService.Sectors.FirstOrDefault(sector => notification.Team != null && sector.Teams.Contains(notification.Team.Id));
            // Null when the alarm has no team or its team belongs to no sector.
            editViewModel.SectorName = teamSector == null ? null : teamSector.Name;
            
            _currentAlarm = notification.Model;
            ActivateEditViewModel(teamEdit);
        }

        /// <summary>
        /// The popup is placed over the given element in overlap mode.
        /// </summary>
        private void ShowConfirmation(UIElement placementTarget, string header, string message, Action yesAction, Action noAction)
        {
            Messenger.Publish(new ShowConfirmationMessage(header, message, yesAction, noAction)
            {
                PlacementTarget = placementTarget,
                Placement = PopupPlacementMode.Overlap
            });
        }

        /// <summary>
        /// The bitwise OR adds the confirmed flag without clearing other status flags. The
        /// acknowledgement command then goes out over a bus that is disposed right after sending.
        /// </summary>
        private void SendManualAckToIcm(IIcm icm)
        {
            icm.DeviceStatus |= IcmStatusFlag.PassAlarmConfirmedOnBase;

            // A new GUID makes each call's bus endpoint name unique.
            string uniqueId = ServiceBusEndPointNameHelper.Concat(ServiceBusEndPointNames.Telemetry, Guid.NewGuid().ToString());
            using (IServiceBus serviceBus = _telemetryService.CreateServiceBus(uniqueId))
            {
                var message = new CommandIcmPassAlarmAcknowledged { id = icm.Id.ToByteArray() };
                serviceBus.Send(message);
            }
        }

        /// <summary>
        /// Valid when at least one of ICM or team is present; Model alone does not count.
        /// </summary>
        public struct NotificationContent
        {
            public ITelemetryNotificationModel Model { get; set; }
            public IIcm Icm { get; set; }
            public ITeam Team { get; set; }

            public bool IsValid
            {
                get
                {
                    return Icm != null || Team != null;
                }
            }
        }
    }
}
