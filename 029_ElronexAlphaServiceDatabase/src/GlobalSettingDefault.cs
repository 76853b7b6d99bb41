/*
 * Static defaults for global settings: choices for user-name display, pressure compliance, alarms,
 * the timer, temperature scale and pressure scale, plus integer thresholds and two feature
 * switches.
 */
using Elronex.Library.Measures;

namespace Elronex.AlphaService.Database
{
	public static class GlobalSettingDefault
	{
		/// <summary>
		/// The readonly fields are fixed once the class is initialized and cannot be reassigned
		/// afterwards.
		/// </summary>
		public static readonly GlobalSettingDisplayUserName DisplayUserName = GlobalSettingDisplayUserName.LastNameCommaFirstName;
		public static readonly PressureThresholdCompliance PressureThresholdCompliance = Elronex.AlphaService.Database.PressureThresholdCompliance.En;
		public static readonly PressureThresholdNfpaAlarm PressureThresholdNfpaAlarm= Elronex.AlphaService.Database.PressureThresholdNfpaAlarm.High;
		public static readonly PressureThresholdEnUkAlarm PressureThresholdEnUkAlarm = Elronex.AlphaService.Database.PressureThresholdEnUkAlarm.HighUk;
		public static readonly DisplayTimerType DisplayTimerType = Elronex.AlphaService.Database.DisplayTimerType.RemainingTime;
		public static readonly TemperatureScale TemperatureScale = TemperatureScale.Fahrenheit;
		public static readonly PressureScale PressureScale = PressureScale.Bar;
		public static readonly int PressureDropPerMinute = 10;

        public static readonly int PressureThresholdEnAlarmBarNonUk = 60;
        public static readonly int PressureThresholdEnAlarmBarUk = 84;
        public static readonly int MinuteForRemaingTimeAlarm = 10;
        /// <summary>
        /// These four fields are static but not readonly, so any code can change them at runtime,
        /// and every later reader in the process sees the new value.
        /// </summary>
        public static bool IsSingleEvacuationEnabled = false;
        public static bool IsAdditionalDevicesEnabled = true;
        public static int TelemetryMiddlePressureThreshold = 100;
        public static int TelemetryLowPressureThreshold = 60;
    }
}
