/*
 * Disposable Altair tile view model that lists device states and alarms, plus Invalidate.
 */
using System;
using System.Collections.Generic;
using Elronex.Device.AlphaBase.Messages;

namespace Elronex.AlphaControl.Application.ViewModels.Telemetry.Tiles
{
    public interface ITelemetryAltairViewModel : IDisposable
    {
        void Invalidate();
        IEnumerable<AltairDeviceState> DeviceStates { get; }
        /// <summary>
        /// Alarms use the nested IcmStatus.AltairDeviceAlarm type.
        /// </summary>
        IEnumerable<IcmStatus.AltairDeviceAlarm> DeviceAlarms { get; }
    }
}
