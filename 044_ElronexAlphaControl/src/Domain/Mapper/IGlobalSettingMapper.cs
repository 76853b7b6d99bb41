/*
 * Exposes global application settings as typed read-write properties. These cover user name and
 * timer display, pressure compliance and alarm thresholds, the pressure and temperature scales,
 * alarm timing values, feature switches and telemetry pressure thresholds. Invalidate takes no
 * arguments and returns nothing.
 */
namespace Elronex.AlphaControl.Domain.Mapper
{
    using Elronex.AlphaControl.Domain.Settings;
    using Elronex.AlphaService.Database;
    using Elronex.Library.Measures;

    public interface IGlobalSettingMapper
    {
        GlobalSettingDisplayUserName DisplayUserName { get; set; }

        DisplayTimerType DisplayTimerType { get; set; }
        
        PressureThresholdCompliance PressureThresholdCompliance { get; set; }

        PressureThresholdNfpaAlarm PressureThresholdNfpaAlarm { get; set; }

        TemperatureScale TemperatureScale { get; set; }

        PressureScale PressureScale { get; set; }

        int PressureDropPerMinute { get; set; }

        int MinuteForRemaingTimeAlarm { get; set; }

        int ThresholdValueForPressureAlarm { get; set; }

        bool IsSingleEvacuationEnabled { get; set; }

        bool IsAdditionalDevicesEnabled { get; set; }

        /// <summary>
        /// The middle and the low telemetry pressure thresholds are separate int properties, and no
        /// order between them is declared here.
        /// </summary>
        int TelemetryMiddlePressureThreshold { get; set; }

        int TelemetryLowPressureThreshold { get; set; }

        void Invalidate();
    }
}
