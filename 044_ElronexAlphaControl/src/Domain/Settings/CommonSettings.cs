/*
 * Declares general preferences kept in the alphaControl settings XML: the last login name, theme,
 * language, main window size, position and state, and a group of alarm-related text values. Each
 * property's Setting attribute gives its default value. Settings publishes a fresh copy of this
 * class in SettingsChangedMessage whenever a watched settings file changes.
 */
using Elronex.Library.Settings;

namespace Elronex.AlphaControl.Domain.Settings
{
    public class CommonSettings
    {
        [Setting(DefaultValue = "")]
        public string LastLoggedInUserName { get; set; }

        [Setting(DefaultValue = Theme.Light)]
        public Theme Theme { get; set; }

        [Setting(DefaultValue = "en-GB")]
        public string Language { get; set; }

        [Setting(DefaultValue = 800)]
        public int WindowWidth { get; set; }

        [Setting(DefaultValue = 600)]
        public int WindowHeight { get; set; }

        [Setting(DefaultValue = -1)]
        public int WindowLeft { get; set; }

        [Setting(DefaultValue = -1)]
        public int WindowTop { get; set; }

        /// <summary>
        /// Uses the WPF WindowState enumeration and defaults to Normal.
        /// </summary>
        [Setting(DefaultValue = System.Windows.WindowState.Normal)]
        public System.Windows.WindowState WindowState { get; set; }

		#region settings for alphaControl

        /// <summary>
        /// Every alarm and Altair5 value in this region is a string that defaults to empty; how
        /// each one is interpreted is up to the code that reads it.
        /// </summary>
        [Setting(DefaultValue = "")]
        public string SettingsAlphaControlAlarmMotionAlarm { get; set; }

        [Setting(DefaultValue = "")]
        public string SettingsAlphaControlAlarmManualAlarm { get; set; }

        [Setting(DefaultValue = "")]
        public string SettingsAlphaControlAlarmPressureAlarm { get; set; }

        [Setting(DefaultValue = "")]
        public string SettingsAlphaControlAlarmTemperatureAlarm { get; set; }

        [Setting(DefaultValue = "")]
        public string SettingsAlphaControlAlarmBatteryAlarm { get; set; }

        [Setting(DefaultValue = "")]
        public string SettingsAlphaControlAlarmLostLinkAlarm { get; set; }

        [Setting(DefaultValue = "")]
        public string SettingsAlphaControlAlarmRemainingTimeAlarm { get; set; }

        [Setting(DefaultValue = "")]
        public string SettingsAlphaControlAlarmSupplyVoltageAlarm { get; set; }

        [Setting(DefaultValue = "")]
        public string SettingsAlphaControlAlarmTimerAlarm { get; set; }

        [Setting(DefaultValue = "")]
        public string SettingsAlphaControlAltair5Altair5Error { get; set; }

        [Setting(DefaultValue = "")]
        public string SettingsAlphaControlAltair5Altair5Alarm { get; set; }

        [Setting(DefaultValue = "")]
        public string SettingsAlphaControlAltair5AckReset { get; set; }
		#endregion
	}
}
