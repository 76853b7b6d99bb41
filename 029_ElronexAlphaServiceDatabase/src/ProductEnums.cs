/*
 * Groups small integer enums for user settings, log value kinds and pressure thresholds. Each
 * numbers its members from zero, so a default value is the first member.
 */
namespace Elronex.AlphaService.Database {
    public enum UserSettingOptions : int {
        Language = 0,
        StartModule = 1
    }

    public enum LogValueType : int {
        AlphaScout_SerialNumer = 0
    }

    public enum PressureThresholdCompliance : int {
        En = 0,
        Nfpa = 1
    }

    public enum PressureThresholdEnUkAlarm : int {

        LowNonUk = 0,
        HighUk = 1
    }

    public enum PressureThresholdNfpaAlarm : int {

        Low = 0,
        High = 1,
        Nfpa2024 = 2
    }
}
