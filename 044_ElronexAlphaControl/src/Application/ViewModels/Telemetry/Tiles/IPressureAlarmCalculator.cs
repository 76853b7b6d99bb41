/*
 * Derives a PressureAlarm level from the current and maximum IPressure readings.
 */
using Elronex.Device.AlphaBase.Messages;

namespace Elronex.AlphaControl.Application.ViewModels.Telemetry.Tiles
{
    internal interface IPressureAlarmCalculator
    {
        PressureAlarm GetPressureAlarm(IPressure currentPressure, IPressure maxPressure);
    }
}
