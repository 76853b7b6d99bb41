/*
 * Tracks the State property of each observed base station and keeps its NetworkConnectionLost
 * notification in step with it.
 */
using System.ComponentModel;
using Elronex.AlphaService.Telemetry.Devices;
using Elronex.AlphaService.Telemetry.Devices.BaseStations;
using Elronex.AlphaService.Telemetry.Messages;

namespace Elronex.AlphaService.Telemetry.Observer.BaseStationObserver
{
    public class ConnectedDeviceBaseStationObserver : ConnectedDeviceBaseStationObserverBase<IBaseStation>
    {
        private const string StateProperty = "State";

        protected override void OnPropertyChanged(IBaseStation sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == StateProperty)
            {
                OnStateChanged(sender);
            }
        }

        private void OnStateChanged(IBaseStation device)
        {
            // Only BASE_LINK_LOST_LAN adds the notification. Any other state, including other
            // link-lost states, removes it, so a return to any other state clears the alert.
            if (device.State == TelemetryStateBaseStationState.BASE_LINK_LOST_LAN)
            {
                AddNotification(device, BaseStationNotificationType.NetworkConnectionLost);
                Logger.Debug(FormatLogText(device, "Network connection lost recognized"));
            }
            else
            {
                RemoveNotification(device, BaseStationNotificationType.NetworkConnectionLost);
            }
        }
    }
}
