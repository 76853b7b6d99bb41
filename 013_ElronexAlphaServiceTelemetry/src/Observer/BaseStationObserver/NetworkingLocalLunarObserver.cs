/*
 * Sets the evacuation state of observed Lunar base stations from three bus commands: evacuate sets
 * it to requested, confirm to confirmed and reset to none. Each command is matched by serial
 * number and logged at debug level with a Lunar prefix.
 */
using Elronex.AlphaService.Telemetry.Devices;
using Elronex.AlphaService.Telemetry.Devices.BaseStations;
using Elronex.AlphaService.Telemetry.Messages;
using Elronex.ServiceBus;
using NLog;
using System;
using System.Linq;

namespace Elronex.AlphaService.Telemetry.Observer.BaseStationObserver
{
    public class NetworkingLocalLunarObserver : ConnectedDeviceBaseStationObserverBase<ILunar>
    {
        #region messages
        protected override void SubscribeServiceBus()
        {
            base.SubscribeServiceBus();

            ServiceBus.Subscribe<CommandLunarEvacuate>(HandleCommandLunarEvacuate)
                      .Subscribe<CommandLunarConfirmEvacuation>(HandleCommandLunarConfirmEvacuation)
                      .Subscribe<CommandLunarResetEvacuation>(HandleCommandLunarResetEvacuation);
        }

        private void HandleCommandLunarConfirmEvacuation(IMessageArgs args, CommandLunarConfirmEvacuation message)
        {
            // The first observed Lunar with the serial number is used, and an unknown serial is
            // ignored silently. The state is set whatever the current one is, so a confirm takes
            // effect even without a prior request.
            var baseStation = ObservedObjects.FirstOrDefault(item => item.SerialNumber == message.serialnumber);
            if (baseStation == null)
            {
                return;
            }
            Logger.Debug(FormatLogText(baseStation, "received message evacuation confirmed"));
            baseStation.Evacuation = TelemetryStateLunarEvacuation.LUNAR_CONFIRMED;
        }

        private void HandleCommandLunarEvacuate(IMessageArgs args, CommandLunarEvacuate message)
        {
            var baseStation = ObservedObjects.FirstOrDefault(item => item.SerialNumber == message.serialnumber);
            if (baseStation == null)
            {
                return;
            }
            Logger.Debug(FormatLogText(baseStation, "received message evacuation request"));
            baseStation.Evacuation = TelemetryStateLunarEvacuation.LUNAR_REQUESTED;
        }
        /// <summary>
        /// As in the other two handlers, no write lock is taken before the state is set.
        /// </summary>
        private void HandleCommandLunarResetEvacuation(IMessageArgs args, CommandLunarResetEvacuation message)
        {
            var baseStation = ObservedObjects.FirstOrDefault(item => item.SerialNumber == message.serialnumber);
            if (baseStation == null)
            {
                return;
            }
            Logger.Debug(FormatLogText(baseStation, "received message evacuation reset"));
            baseStation.Evacuation = TelemetryStateLunarEvacuation.LUNAR_NONE;
        }

        /// <summary>
        /// C# prefers an applicable method declared in the derived class, so the handlers here use
        /// this overload rather than the base one taking IBaseStation, giving "Lunar [S]: text"
        /// instead of "BaseStation [S]: text".
        /// </summary>
        private string FormatLogText(ILunar lunar, string text)
        {
            return String.Format("Lunar [{0}]: {1}", lunar, text);
        }
        #endregion
    }
}
