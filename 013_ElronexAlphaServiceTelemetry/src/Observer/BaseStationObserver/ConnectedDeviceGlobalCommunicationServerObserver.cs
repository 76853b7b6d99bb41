/*
 * Watches Global Communication Server base stations for mirrored alive responses arriving over the
 * service bus. A background timer checks how long it has been since the last response. Each alive
 * response records the time, moves every observed GCS out of BASE_LINK_LOST_USB back to
 * BASE_CONNECTED and removes its UsbConnectionLost notification. Each qualifying timer tick checks
 * that time against AliveTimeoutInMilliseconds. When no response has come in time, it marks every
 * observed GCS that is not already lost as BASE_LINK_LOST_USB and adds the notification. One
 * shared timestamp covers all observed stations, so one response refreshes them all.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Elronex.AlphaService.Telemetry.Devices.BaseStations;
using Elronex.AlphaService.Telemetry.Messages;
using Elronex.Library.Extensions;
using Elronex.Device.AlphaBase.Messages;
using Elronex.ServiceBus;
using IBackgroundTimer = Elronex.Library.Threading.IBackgroundTimer;

namespace Elronex.AlphaService.Telemetry.Observer.BaseStationObserver
{
    public class ConnectedDeviceGlobalCommunicationServerObserver : ConnectedDeviceBaseStationObserverBase<IAlphaBase>
    {
        private const int BackgroundTimerIntervalInMillisecondsDefault = 5000;

        private const int AliveTimeoutInMillisecondsDefault = 15000;

        private const TelemetryStateBaseStationState StateLost = TelemetryStateBaseStationState.BASE_LINK_LOST_USB;

        private const BaseStationNotificationType NotificationLost = BaseStationNotificationType.UsbConnectionLost;

        private readonly IBackgroundTimer _backgroundTimer;

        /// <summary>
        /// Holds every GlobalCommunicationServerDeviceType value as an int.
        /// IsGlobalCommunicationServer checks a station's DeviceType against this list to decide
        /// whether the alive logic applies to it.
        /// </summary>
        private readonly IEnumerable<int> _knownGcsDeviceTypes;

        /// <summary>
        /// Holds the time of the last timer pass that ran OnTick. It throttles ticks to
        /// BackgroundTimerIntervalInMilliseconds whatever rate the timer fires at.
        /// </summary>
        private DateTime _backgroundTimerLastFired;

        /// <summary>
        /// One timestamp shared by all observed stations. It is written by Attach and by every
        /// alive response, and read by OnTick.
        /// </summary>
        private DateTime _aliveCommandLastReceived;

        public int BackgroundTimerIntervalInMilliseconds { get; set; }

        public int AliveTimeoutInMilliseconds { get; set; }

        public ConnectedDeviceGlobalCommunicationServerObserver(IBackgroundTimer backgroundTimer)
        {
            // Stored as ints because IAlphaBase.DeviceType is compared after casting to int. A
            // device type counts as GCS only if its numeric value matches one of these.
            _knownGcsDeviceTypes = EnumExtensions.Values<GlobalCommunicationServerDeviceType>().Select((GlobalCommunicationServerDeviceType e) => (int)e).ToList();
            BackgroundTimerIntervalInMilliseconds = 5000;
            AliveTimeoutInMilliseconds = 15000;
            _backgroundTimer = backgroundTimer;
            _backgroundTimer.Tick += BackgroundTimerOnTick;
        }

        public override void Attach(IAlphaBase objectToObserve)
        {
            // Resets the alive timestamp before attaching. A station that was just added then gets
            // a full AliveTimeoutInMilliseconds window before OnTick can mark it lost. This also
            // restarts the window for stations that are already attached.
            _aliveCommandLastReceived = DateTime.Now;
            base.Attach(objectToObserve);
        }

        protected override void SubscribeServiceBus()
        {
            string listeningEndpointName = GetListeningEndpointName();
            ServiceBus.Subscribe<AlphaBaseAliveResponse>(listeningEndpointName, HandleMessageAlphaBaseBaseAliveResponse);
        }

        private void HandleMessageAlphaBaseBaseAliveResponse(IMessageArgs arguments, AlphaBaseAliveResponse message)
        {
            _aliveCommandLastReceived = DateTime.Now;
            // Non-GCS base stations are left untouched. The notification is removed even from
            // stations that were not in the lost state.
            ObservedObjects.Where((IAlphaBase baseStation) => IsGlobalCommunicationServer(baseStation)).ForEach(delegate(IAlphaBase baseStation)
            {
                if (baseStation.State.Equals(TelemetryStateBaseStationState.BASE_LINK_LOST_USB))
                {
                    baseStation.State = TelemetryStateBaseStationState.BASE_CONNECTED;
                }
                RemoveNotification(baseStation, BaseStationNotificationType.UsbConnectionLost);
            });
        }

        private void BackgroundTimerOnTick(object sender, EventArgs eventArgs)
        {
            // An interval of zero or less runs OnTick on every timer tick. Otherwise OnTick runs
            // only once the last run is older than the interval.
            if (BackgroundTimerIntervalInMilliseconds <= 0 || _backgroundTimerLastFired.IsOlderThan(BackgroundTimerIntervalInMilliseconds))
            {
                try
                {
                    // Any exception from OnTick is caught here. Because of that,
                    // _backgroundTimerLastFired is still updated and the next pass waits a full
                    // interval.
                    OnTick();
                }
                catch (Exception)
                {
                }
                _backgroundTimerLastFired = DateTime.Now;
            }
        }

        protected virtual void OnTick()
        {
            // Returns early only when a positive timeout has not yet run out since the last alive
            // response. A timeout of zero or less never returns early, so every GCS gets marked
            // lost on each pass.
            if (AliveTimeoutInMilliseconds > 0 && !_aliveCommandLastReceived.IsOlderThan(AliveTimeoutInMilliseconds))
            {
                return;
            }
            // Stations already in BASE_LINK_LOST_USB are skipped, so the log entry and
            // notification are produced once per loss and not on every tick.
            ObservedObjects.Where((IAlphaBase baseStation) => IsGlobalCommunicationServer(baseStation) && !baseStation.State.Equals(TelemetryStateBaseStationState.BASE_LINK_LOST_USB)).ForEach(delegate(IAlphaBase baseStation)
            {
                // The seconds figure uses integer division. With the default of 15000 it prints
                // 15, and a timeout of 2500 would print 2.
                Logger.Debug(FormatLogText(baseStation, $"Global Communication Server did not receive mirrored alive command in last {AliveTimeoutInMilliseconds / 1000} seconds. Device assumed to lost connection.[Received last alive command at {_aliveCommandLastReceived}]"));
                baseStation.State = TelemetryStateBaseStationState.BASE_LINK_LOST_USB;
                AddNotification(baseStation, BaseStationNotificationType.UsbConnectionLost);
            });
        }

        public bool IsGlobalCommunicationServer(IAlphaBase alphaBase)
        {
            return _knownGcsDeviceTypes.Contains((int)alphaBase.DeviceType);
        }
    }
}
