namespace Elronex.AlphaService.Telemetry.Observer.IcmObserver
{
    using System;
    using System.Collections.Generic;
    using System.Collections.Specialized;
    using System.ComponentModel;
    using System.Linq;

    using Elronex.AlphaService.Telemetry;
    using Elronex.AlphaService.Telemetry.Devices;
    using Elronex.AlphaService.Telemetry.Devices.Handhelds;
    using Elronex.AlphaService.Telemetry.Devices.Peripherals;
    using Elronex.AlphaService.Telemetry.Helper;
    using Elronex.AlphaService.Telemetry.Messages;
    using Elronex.AlphaService.Telemetry.Messages.Internal;
    using Elronex.Device.AlphaBase.Messages;
    using Elronex.Library.Extensions;
    using Elronex.Library.Threading;
    using Elronex.ServiceBus;

    /// <summary>
    /// Observer for handling notifications from icms.
    /// </summary>
    public class NotificationIcmObserver : ConnectedDeviceIcmObserverBase<IIcm>, IObserverWithNotifyHandler
    {
        #region static stuff

        private const string StateProperty = nameof(IIcm.State);

        private const string DeviceStatusProperty = nameof(IIcm.DeviceStatus);

        private const string RemainingTimeProperty = nameof(IIcm.RemainingTime);

        /// <summary>
        /// Minimum spacing between two full processing passes, as checked by CanProcess.
        /// </summary>
        private const int BackgroundTimerIntervalInMilliseconds = 1000;

        #endregion

        #region fields

        /// <summary>
        /// Related Background Handler
        /// </summary>
        private IBackgroundTimer _backgroundTimer;

        /// <summary>
        /// dates
        /// </summary>
        private DateTime _backgroundTimerLastFired;

        /// <summary>
        /// Checks the pressure alarm for an icm. If the icm is connected
        /// once with a cylinder, this will always be checked
        /// </summary>
        private IList<Guid> _hasIcmPressure = new List<Guid>();

        /// <summary>
        /// Lookup table to find out, which type of notification is error and which type is waring.
        /// <example>Notification type "RadioLinkLost" will produce a warning when received, while "LackOfMotionAlarm" produces an error</example>
        /// </summary>
        private readonly IDictionary<IcmNotificationType, Severity> _notificationSeverity = new Dictionary<IcmNotificationType, Severity>()
            {
                {IcmNotificationType.LowBatteryAlarm,Severity.Warning},
                {IcmNotificationType.TemperatureAlarm,Severity.Warning},
                {IcmNotificationType.RadioLinkLost,Severity.Warning},

                {IcmNotificationType.LackOfMotionAlarm,Severity.Alarm},
                {IcmNotificationType.ManualAlarm, Severity.Alarm},
                {IcmNotificationType.PressureAlarm, Severity.Alarm},

                {IcmNotificationType.RemainingTimeAlarm, Severity.Alarm},
            };

        #endregion

        #region constructor

        /// <summary>
        /// constructor
        /// </summary>
        public NotificationIcmObserver(IBackgroundTimer backgroundTimer)
        {
            // The observer subscribes in the constructor and unsubscribes in Dispose, so every
            // instance has to be disposed or the timer keeps it alive.
            _backgroundTimer = backgroundTimer;
            _backgroundTimer.Tick += BackgroundTimerOnTick;
            // Remaining-time thresholds are read from these settings.
            this.Settings = new TelemetrySettingsExternal();
        }
        #endregion

        #region properties

        /// <summary>
        /// Gets or sets the notification handler.
        /// </summary>
        public INotifyHandler NotifyHandler { get; set; }

        /// <summary> process or not </summary>
        /// <remarks> protected to enable mock/substitute </remarks>
        protected virtual bool CanProcess => _backgroundTimerLastFired.IsOlderThan(BackgroundTimerIntervalInMilliseconds);

        #endregion

        #region methods

        /// <summary>
        /// attach icm
        /// </summary>
        /// <param name="objectToObserve">object to observe</param>
        public override void Attach(IIcm objectToObserve)
        {
            base.Attach(objectToObserve);

            // Every notification added to this icm's collection, by this observer or by anyone
            // else, leads to a beeper request through OnNotificationsCollectionChanged.
            objectToObserve.Notifications.CollectionChanged += OnNotificationsCollectionChanged;
        }

        /// <summary>
        /// dettach icm
        /// </summary>
        /// <param name="objectToUnregisterFrom">object to dettach</param>
        public override void Detach(IIcm objectToUnregisterFrom)
        {
            base.Detach(objectToUnregisterFrom);

            objectToUnregisterFrom.Notifications.CollectionChanged -= OnNotificationsCollectionChanged;

            // Forgetting the id means a re-attached icm has to report pressure above zero again
            // before a zero reading raises a pressure alarm.
            if (objectToUnregisterFrom != null && _hasIcmPressure.Contains(objectToUnregisterFrom.Id))
            {
                _hasIcmPressure.Remove(objectToUnregisterFrom.Id);
            }
        }

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources.
        /// </summary>
        /// <param name="disposing">if set to <c>true</c> [disposing].</param>
        protected override void Dispose(bool disposing)
        {
            // Unsubscribing stops ticks from calling into a disposed observer; setting the timer
            // to null makes a second Dispose call skip this step.
            if (!_disposed && _backgroundTimer != null)
            {
                _backgroundTimer.Tick -= BackgroundTimerOnTick;
                _backgroundTimer = null;
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// process an icm in order for creation notifications
        /// </summary>
        /// <param name="icm">icm</param>
        protected virtual void ProcessIcm(IIcm icm)
        {
            try
            {
                // The pressure check is polled on the timer instead of reacting to property
                // changes, so it also covers cylinder readings that raise no icm property change.
                this.CheckPressureAlarm(icm);
            }
            catch (Exception)
            {
                // do not forward any exceptions
            }
        }

        /// <summary>
        /// Called when [property changed].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="PropertyChangedEventArgs"/> instance containing the event data.</param>
        protected override void OnPropertyChanged(IIcm sender, PropertyChangedEventArgs e)
        {
            /* Here are all changed properties, which are allowed to process... */
            /* * "State" --> radio link lost */
            /* * "DeviceStatus" --> battery, temperature and pass alarms */
            /* * "RemainingTime" --> remaining time alarm */

            switch (e.PropertyName)
            {
                case StateProperty:
                    OnStateChanged(sender);
                    break;
                case DeviceStatusProperty:
                    OnDeviceStatusChanged(sender);
                    break;
                case RemainingTimeProperty:
                    OnRemainingTimeChanged(sender);
                    break;
            }
        }

        /// <summary>
        /// Create an icm notification.
        /// </summary>
        /// <param name="icm">icm</param>
        /// <param name="notificationType">notification type</param>
        /// <returns>notification</returns>
        protected virtual IcmNotification CreateNotification(IIcm icm, IcmNotificationType notificationType)
        {
            // The team is the first one listing this icm's id; if no team lists it, Team stays
            // null.
            var icmTeam = this.Telemetry.Teams.FirstOrDefault(team => team.Devices.Contains(icm.Id));

            return new IcmNotification
            {
                Id = Guid.NewGuid(),
                CreatedAt = DateTime.Now,
                NotificationType = notificationType,
                Severity = _notificationSeverity.ContainsKey(notificationType) ? _notificationSeverity[notificationType] : Severity.Warning,
                Team = icmTeam?.Clone(CloneType.Shallow),
                Icm = icm.Clone(CloneType.Shallow),
            };
        }

        /// <summary>
        /// Collects all notifications from same icm and matching notification type.
        /// </summary>
        /// <param name="icm">icm</param>
        /// <param name="notificationType">notification type</param>
        /// <returns>
        /// list of notifications of matching type
        /// </returns>
        protected virtual IEnumerable<IcmNotification> NotificationsByType(IIcm icm, IcmNotificationType notificationType)
        {
            // OfType skips any entry in the collection that is not an IcmNotification.
            return icm.Notifications.OfType<IcmNotification>().Where(item => item.NotificationType == notificationType);
        }

        /// <summary>
        /// Adds the notification.
        /// </summary>
        /// <param name="icm">icm</param>
        /// <param name="notificationType">notification type</param>
        /// <returns>
        /// true if notification has been added, false if notification already exists and would have been added again
        /// </returns>
        protected virtual bool AddNotification(IIcm icm, IcmNotificationType notificationType)
        {
            // At most one notification per type is added, so repeated alarm readings do not pile
            // up duplicates.
            var containsNotification = NotificationsByType(icm, notificationType).Any();

            /* If is is not matching with any object in collection, ... */
            if (!containsNotification)
            {
                /* ...add it to the collection! */
                icm.Notifications.Add(CreateNotification(icm, notificationType));

                /* write to log */
                Logger.Info("icm {0} [{1}]: {2} - notification added", icm.Id, icm.FirefighterName, notificationType);
            }

            // True only when a notification was actually added; the pressure check depends on this
            // to send its message only once per alarm.
            return !containsNotification;
        }

        /// <summary>
        /// Removes notifications.
        /// </summary>
        /// <param name="icm">icm</param>
        /// <param name="notificationType">notification type</param>
        /// <returns>
        /// true if a notification (or more during last invocation) have been removed
        /// </returns>
        protected virtual bool RemoveNotification(IIcm icm, IcmNotificationType notificationType)
        {
            // The list is taken before removal so the collection is not modified while it is being
            // enumerated; every matching entry goes, duplicates included.
            var notifications = NotificationsByType(icm, notificationType).ToList();
            var isFullfilled = notifications.Any();

            if (isFullfilled)
            {
                icm.Notifications.RemoveRange(notifications);

                Logger.Info("icm {0} [{1}]: {2} - notification removed", icm.Id, icm.FirefighterName, notificationType);
            }

            return isFullfilled;
        }

        /// <summary>
        /// Creates the service bus.
        /// </summary>
        /// <param name="nameOfEndpoint">The endpoint.</param>
        /// <param name="nameOfMessageQueue">The messageQueue.</param>
        /// <returns>
        /// bus
        /// </returns>
        /// <remarks>
        /// virtual in order for mock/stub
        /// </remarks>
        protected virtual IServiceBus CreateServiceBus(string nameOfEndpoint, string nameOfMessageQueue)
        {
            return new ServiceBus(nameOfEndpoint, nameOfMessageQueue);
        }

        /// <summary>
        /// Called on notifications collection changed.
        /// </summary>
        private void OnNotificationsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Only additions with items trigger beepers; removals, resets and moves are ignored.
            if (e.Action != NotifyCollectionChangedAction.Add || e.NewItems == null || e.NewItems.Count == 0)
            {
                return;
            }

            // A new bus is created and disposed for each change event. The empty-guid endpoint
            // name is passed as it stands.
            using (var serviceBus = this.CreateServiceBus(Guid.Empty.ToString(), this.Telemetry.ServiceBus.AttachedMessageQueueName))
            {
                // Notifications that already carry a confirmation time or a confirming user get no
                // beeper request.
                e.NewItems.OfType<IIcmNotification>()
                    .Where(notification => notification.ConfirmedAt == null && notification.ConfirmedBy == null)
                    .ForEach
                    (notification =>
                        {
                            var message = new TelemetryActivateBeeperRequestIcm
                            {
                                NotificationId = notification.Id,
                                IcmId = notification.Icm.Id,
                                NotificationType = notification.NotificationType
                            };

                            serviceBus.Send(message);
                        });
            }

        }

        /// <summary>
        /// Called when icm state changed.
        /// </summary>
        /// <param name="icm">icm</param>
        /// <remarks>
        /// Use this method to observe icm state changes.
        /// </remarks>
        private void OnStateChanged(IIcm icm)
        {
            this.CheckLinkLost(icm);
        }

        /// <summary>
        /// Called when icm device status changed.
        /// </summary>
        /// <param name="icm">icm</param>
        /// <remarks>
        /// Use this method to observe icm device status changes.
        /// </remarks>
        private void OnDeviceStatusChanged(IIcm icm)
        {
            this.CheckLowBatteryAlarm(icm);
            this.CheckTemperatureAlarm(icm);
            this.CheckPassAlarmByLackOfMotion(icm);
            this.CheckPassAlarmByManual(icm);
        }

        /// <summary>
        /// Called when icm remaining time changed.
        /// </summary>
        /// <param name="icm">icm</param>
        /// <remarks>
        /// Use this method to observe icm remaining time changes.
        /// </remarks>
        private void OnRemainingTimeChanged(IIcm icm)
        {
            this.CheckRemainingTime(icm);
        }

        /// <summary>
        /// Checks the battery alarm for an icm.
        /// </summary>
        /// <param name="icm">icm</param>
        private void CheckLowBatteryAlarm(IIcm icm)
        {
            if (icm.DeviceStatus.Contains(IcmStatusFlag.BatteryLow))
            {
                this.AddNotification(icm, IcmNotificationType.LowBatteryAlarm);
            }
            else
            {
                this.RemoveNotification(icm, IcmNotificationType.LowBatteryAlarm);
            }
        }

        /// <summary>
        /// Checks the temperature alarm for an icm.
        /// </summary>
        /// <param name="icm">icm</param>
        private void CheckTemperatureAlarm(IIcm icm)
        {
            if (icm.DeviceStatus.Contains(IcmStatusFlag.TemperatureAlarm))
            {
                this.AddNotification(icm, IcmNotificationType.TemperatureAlarm);
            }
            else
            {
                this.RemoveNotification(icm, IcmNotificationType.TemperatureAlarm);
            }
        }

        /// <summary>
        /// Checks the pass alarm for an icm.
        /// </summary>
        /// <param name="icm">icm</param>
        private void CheckPassAlarmByManual(IIcm icm)
        {
            if (icm.DeviceStatus.Contains(IcmStatusFlag.ManPass))
            {
                this.AddNotification(icm, IcmNotificationType.ManualAlarm);
            }
            else
            {
                this.RemoveNotification(icm, IcmNotificationType.ManualAlarm);
            }
        }

        /// <summary>
        /// Checks the pass alarm for an icm.
        /// </summary>
        /// <param name="icm">icm</param>
        private void CheckPassAlarmByLackOfMotion(IIcm icm)
        {
            if (icm.DeviceStatus.Contains(IcmStatusFlag.Passalarm))
            {
                this.AddNotification(icm, IcmNotificationType.LackOfMotionAlarm);
            }
            else
            {
                this.RemoveNotification(icm, IcmNotificationType.LackOfMotionAlarm);
            }
        }

        /// <summary>
        /// Checks the radio link lost condition for an icm.
        /// </summary>
        /// <param name="icm">icm</param>
        private void CheckLinkLost(IIcm icm)
        {
            // Only the long-range link-lost state counts; every other state clears the
            // notification.
            if (icm.State == TelemetryStateIcmState.LINK_LOST_LONG_RANGE)
            {
                this.AddNotification(icm, IcmNotificationType.RadioLinkLost);
            }
            else
            {
                this.RemoveNotification(icm, IcmNotificationType.RadioLinkLost);
            }
        }

        /// <summary>
        /// Checks the pressure alarm for an icm.
        /// </summary>
        /// <param name="icm">icm</param>
        private void CheckPressureAlarm(IIcm icm)
        {
            /* If icm is not started yet... */
            if (icm.StartedAt == null)
            {
                // Icms that have not been started never get pressure notifications.
                return;
            }
            /* Checks for a virtual icm, if there is a "StartBreathingRecognizedAt" event
             * So we need to update this info */
            var ress = icm as IVirtualIcm;
            // For virtual icms, recognized breathing stands in for a connected alpha mitter.
            bool HasBreathingrecognization = ress != null && ress.StartBreathingRecognizedAt != null;

             /* If icm has neither a connected alpha mitter nor a recognized breathing, ... */
            if (!icm.Peripherals.Any<IAlphaMitter>() && !HasBreathingrecognization)
            {
                return;
            }

            var scout = icm as IAlphaScout;
            // Scouts working as beeper or repeater are excluded from pressure alarms.
            if (scout != null && scout.Function.IsIn(TelemetryStateIcmFunction.BEEPER, TelemetryStateIcmFunction.REPEATER))
            {
                return;
            }

            /* get cylinder */
            var cylinder = icm.Peripherals.FirstOfTypeOrNull<ICylinder>();
            if (cylinder == null)
            {
                return;
            }

            // if current pressure is > than 0, remember this cylinder 
            // breathing recogniztion or iso spec any pressure is here possible.
            // consider icm is still breathing.
            if (cylinder.CurrentPressure.Psi > 0 && this._hasIcmPressure.Contains(icm.Id) == false)
            {
                this._hasIcmPressure.Add(icm.Id);
            }

            // if current pressure is 0 and icm is not tracked for pressure, ignore this cylinder (no warning!)
            if (cylinder.CurrentPressure.Psi == 0 && this._hasIcmPressure.Contains(icm.Id) == false)
            {
                // A zero reading before any positive reading is treated as a cylinder that is not
                // delivering pressure yet, so no alarm is raised.
                return;
            }
            
            this.HandlePressureAlarmNotifications(icm, cylinder);
        }

        /// <summary>
        /// Handles the actual Notification for pressure alarm condition.
        /// Depending of the witch, a pressure alarm is added or even taken out of the notification list
        /// </summary>
        /// <param name="icm">the Icm instance.</param>
        /// <param name="cylinder">the cylinder instance.</param>
        private void HandlePressureAlarmNotifications(IIcm icm, ICylinder cylinder)
        {
            // Strictly below the alarm pressure raises the alarm; a reading equal to it clears it,
            // with no hysteresis band.
            if (cylinder.CurrentPressure.Psi < cylinder.AlarmPressure.Psi)
            {

                // The message is sent only when the notification is newly added, so it goes out
                // once per alarm, not on every tick.
                if (this.AddNotification(icm, IcmNotificationType.PressureAlarm))
                {
                    this.SendNotifyMessagePressureAlarm(icm, cylinder.CurrentPressure.Psi);
                }
            }
            else
            {
                // The all-clear message is sent only if a pressure notification really was
                // removed.
                if (this.RemoveNotification(icm, IcmNotificationType.PressureAlarm))
                {
                    this.SendNotifyMessagePressureAlarmNone(icm, cylinder.CurrentPressure.Psi);
                }
            }
        }

        /// <summary>
        /// Checks the remaining time for an icm.
        /// </summary>
        /// <param name="icm">icm</param>
        private void CheckRemainingTime(IIcm icm)
        {
            /* Upper threshold for removing the notification again */
            var remainingTimeAlarmThresholdHigh = Math.Min(Math.Max(Settings.RemainingTimeAlarmThreshold * 1.15, Settings.RemainingTimeAlarmThreshold + 1.5), Settings.RemainingTimeAlarmThreshold + 3);

            /* If icm is not started yet... */
            if (icm.StartedAt == null)
            {
                return;
            }
            
            if (icm.RemainingTime.Equals(TimeSpan.Zero))
            {
                // A zero remaining time is skipped, so it neither raises nor clears the alarm.
                return;
            }

            /* If remaining time is not above the alarm threshold... */
            if (icm.RemainingTime.TotalMinutes <= Settings.RemainingTimeAlarmThreshold)
            {
                /* ...create notification */
                this.AddNotification(icm, IcmNotificationType.RemainingTimeAlarm);
                // Unlike the pressure alarm, this message goes out on every remaining-time change
                // at or below the threshold, not only when the notification is first added.
                this.SendNotifyMessageAlarmRemainingTime(icm);
            }
            else if (icm.RemainingTime.TotalMinutes > remainingTimeAlarmThresholdHigh)
            {
                /* ...otherwise remove notification */
                this.RemoveNotification(icm, IcmNotificationType.RemainingTimeAlarm);
            }
        }

        /// <summary>
        /// Called on background handler tick.
        /// </summary>
        private void BackgroundTimerOnTick(object sender, EventArgs eventArgs)
        {
            _backgroundTimer.CallSynchronizedAction(() =>
            {
                // Ticks arriving within one interval of the last completed pass are dropped.
                if (!CanProcess)
                {
                    return;
                }

                // A copy is iterated because processing may attach or detach icms. The timestamp
                // is only set after the pass, so the interval counts from the end of the last
                // pass.
                ObservedObjects.ToList().ForEach(ProcessIcm);
                _backgroundTimerLastFired = DateTime.Now;
            });
        }

        /// <summary>
        /// Sends the notify message.
        /// </summary>
        /// <param name="icm">icm</param>
        private void SendNotifyMessageAlarmRemainingTime(IIcm icm)
        {
            // Only scouts have a serial number to report; other icms get the notification but no
            // notify message.
            var scout = icm as IAlphaScout;

            if (scout != null)
            {
                this.NotifyHandler.SendAlarmRemainingTime(scout.SerialNumber, scout.FirefighterName);
            }
        }

        /// <summary>
        /// Sends the notify message.
        /// </summary>
        /// <param name="icm">icm</param>
        /// <param name="currentPressureInPsi">The current pressure in psi.</param>
        private void SendNotifyMessagePressureAlarm(IIcm icm, double currentPressureInPsi)
        {
            var scout = icm as IAlphaScout;

            if (scout != null)
            {
                this.NotifyHandler.SendPressureAlarm(scout.SerialNumber, scout.FirefighterName, currentPressureInPsi);
            }
        }

        /// <summary>
        /// Sends the notify message.
        /// </summary>
        /// <param name="icm">icm</param>
        /// <param name="currentPressureInPsi">The current pressure in psi.</param>
        private void SendNotifyMessagePressureAlarmNone(IIcm icm, double currentPressureInPsi)
        {
            var scout = icm as IAlphaScout;

            if (scout != null)
            {
                this.NotifyHandler.SendPressureAlarmNone(scout.SerialNumber, scout.FirefighterName, currentPressureInPsi);
            }
        }
        #endregion
    }
}
