/*
 * Settings read by telemetry: the current time, broadcast interval, remaining-time alarm threshold
 * and pressure threshold modes. Invalidate is there to discard whatever the implementation holds.
 */
using Elronex.AlphaService.Telemetry.Messages;

namespace Elronex.AlphaService.Telemetry
{
    public interface ITelemetrySettings
    {
        void Invalidate();

        /// <summary>
        /// The clock comes from settings, so callers can supply it instead of reading the system
        /// time directly.
        /// </summary>
        System.DateTime Now { get; }
        int BroadcastStateInterval { get; }
        int RemainingTimeAlarmThreshold { get; }
		PressureThresholdComplianceMode PressureThresholdCompliance { get; }
		PressureThresholdNfpaAlarmMode PressureThresholdNfpaAlarm { get; }
		PressureThresholdEnUkAlarmMode PressureThresholdEnUkAlarm { get; }
    }
}
