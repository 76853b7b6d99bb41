/*
 * Static string names for global settings, where each field's text equals its own field name,
 * spellings such as MinuteForRemaingTimeAlarm included. Most names match a field in
 * GlobalSettingDefault. ThresholdValueForPressureAlarm has no default of that name, and the two
 * PressureThresholdEnAlarmBar defaults have no entry here.
 */
namespace Elronex.AlphaService.Database
{
	public static class GlobalSettingOptions
	{
		/// <summary>
		/// Because these are static readonly rather than const, their values are read at runtime
		/// instead of being copied into other assemblies at compile time.
		/// </summary>
		public static readonly string DisplayUserName = "DisplayUserName";
		public static readonly string PressureThresholdCompliance = "PressureThresholdCompliance";
		public static readonly string PressureThresholdNfpaAlarm = "PressureThresholdNfpaAlarm";
		public static readonly string PressureThresholdEnUkAlarm = "PressureThresholdEnUkAlarm";
		public static readonly string DisplayTimerType = "DisplayTimerType";
		public static readonly string TemperatureScale = "TemperatureScale";
		public static readonly string PressureScale = "PressureScale";
		public static readonly string PressureDropPerMinute = "PressureDropPerMinute";
        public static readonly string ThresholdValueForPressureAlarm = "ThresholdValueForPressureAlarm";
        public static readonly string MinuteForRemaingTimeAlarm = "MinuteForRemaingTimeAlarm";
        public static readonly string IsSingleEvacuationEnabled = "IsSingleEvacuationEnabled";
        public static readonly string IsAdditionalDevicesEnabled = "IsAdditionalDevicesEnabled";
        public static readonly string TelemetryMiddlePressureThreshold = "TelemetryMiddlePressureThreshold";
        public static readonly string TelemetryLowPressureThreshold = "TelemetryLowPressureThreshold";
    }
}
