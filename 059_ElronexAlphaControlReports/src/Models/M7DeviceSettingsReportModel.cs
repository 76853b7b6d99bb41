/*
 * Holds the settings of one M7 device for a report. The caller supplies raw values, which are not
 * checked. Five read-only properties map boolean flags to display strings from the
 * AlphaScoutDeviceSettings resource entries, and DisplayFirmwareVersion joins the two firmware
 * numbers.
 */
using Elronex.AlphaControl.Reports.Properties;
using Elronex.Library.Measures;
using System;

namespace Elronex.AlphaControl.Reports.Models
{
    public class M7DeviceSettingsReportModel
    {
        public int M7SerialNumber { get; set; }

        public int FirmwareMajor { get; set; }

        public int FirmwareMinor { get; set; }

        /// <summary>
        /// Formats as "major.minor" with no zero padding: 3 and 7 give "3.7", and 3 and 12 give
        /// "3.12".
        /// </summary>
        public string DisplayFirmwareVersion
        {
            get
            {
                return string.Format("{0}.{1}", this.FirmwareMajor, this.FirmwareMinor);
            }
        }

        public string FirmwareRadioModule { get; set; }

        public DateTime SystemDateTime { get; set; }

        /// <summary>
        /// Stays null when no self-test time was recorded.
        /// </summary>
        public DateTime? SelfTestDateTime { get; set; }

        public bool SelfTestSuccessful { get; set; }

        public long UpperWarningLevel { get; set; }

        public long MiddleWarningLevel { get; set; }

        public long LowWarningLevel { get; set; }

        public TemperatureScale TemperatureUnit { get; set; }

        public Decimal TemperatureWarningTopLevel { get; set; }

        public int BaseStation { get; set; }

        public int RadioModuleSerialNumber { get; set; }

        public bool TemperaturAlarmEnabled { get; set; }

        public int TemperatureWarningBottomLevel { get; set; }

        public bool IsSetTimeFromPc { get; set; }

        public bool IsCalculateToZero { get; set; }

        /// <summary>
        /// IsCalculateToZero true gives the zero-bar resource text; false gives the
        /// lower-pressure-level text.
        /// </summary>
        public string RemainingPressureBasedOn
        {
            get
            {
                if (this.IsCalculateToZero)
                    return Resources.AlphaScoutDeviceSettings_RemainingPressureZeroBar;
                return Resources.AlphaScoutDeviceSettings_RemainingPressureBasedOnLowerPressureLevel;
            }
        }

        public bool IsLastingTime24Hours { get; set; }

        /// <summary>
        /// True gives the storage-time-true text, and false gives the storage-time-false text.
        /// </summary>
        public string StorageTimeAlphaTag
        {
            get
            {
                if (this.IsLastingTime24Hours)
                    return Resources.AlphaScoutDeviceSettings_StorageTimeTrue;
                return Resources.AlphaScoutDeviceSettings_StorageTimeFalse;
            }
        }

        public bool IsAutoSleepEnabled { get; set; }

        /// <summary>
        /// Maps IsAutoSleepEnabled to its true or false resource text.
        /// </summary>
        public string AutoSleep
        {
            get
            {
                if (this.IsAutoSleepEnabled)
                    return Resources.AlphaScoutDeviceSettings_AutoSleepTrue;
                return Resources.AlphaScoutDeviceSettings_AutoSleepFalse;
            }
        }

        public bool IsDefaultDisplayRemainingTime { get; set; }

        /// <summary>
        /// Remaining-time text when the flag is set, current-pressure text otherwise; the flag
        /// starts false.
        /// </summary>
        public string DefaultDisplay
        {
            get
            {
                if (this.IsDefaultDisplayRemainingTime)
                    return Resources.AlphaScoutDeviceSettings_DefaultDisplayRemainingTime;
                return Resources.AlphaScoutDeviceSettings_DefaultDisplayCurrentPressure;
            }
        }

        public bool IsPairingTagRequired { get; set; }

        /// <summary>
        /// Tag-required text when pairing needs a tag, and the open-pairing text otherwise.
        /// </summary>
        public string Pairing
        {
            get
            {
                if (this.IsPairingTagRequired)
                    return Resources.AlphaScoutDeviceSettings_PairingTagRequired;
                return Resources.AlphaScoutDeviceSettings_PairingOpen;
            }
        }
    }
}
