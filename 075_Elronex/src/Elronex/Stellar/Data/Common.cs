namespace Elronex.Stellar.Data.Common
{
    /// <summary>
    /// Codes of the session log's on/off records (LinkDecoding turns them into text).
    /// </summary>
    public enum BatteryType
    {
        NICAD = 0,
        ALKALINE = 1,
        NiMH = 2,
        LIITHIUM = 3,
        EURO1 = 4,
        EURO2 = 5,
        EUROUNI = 6,
        LITHIUM_REPLACEABLE = 7
    }

    public enum UnitMode
    {
        NORMAL = 0,
        SETUP = 1,
        CALIBRATION = 2,
        TEST = 3,
        FACTORY = 4
    }

    public enum PumpStatus
    {
        NO_PUMP = 0,
        NO_AMMONIA_PUMP_ADDON = 1,
        NO_INTERNAL_AMMONIA_PUMP_ADDON = 2,
        INTEGRAL_PUMP = 3,
        UNAVAILABLE = 0xFF
    }

    public enum ErrorCode
    {
        NO_ERROR = 0,
        BATTERY_REMOVED = 1,
        BATTERY_SHUTDOWN = 2,
        POWER_SUPPLY_FAIL = 3
    }

    /// <summary>
    /// Same numbers as Primitives.AlarmType, under the names the session log decoding uses.
    /// </summary>
    public enum AlarmType
    {
        NONE = 0,
        EXPOSURE_WARNING = 1,
        EXPOSURE_ALARM = 2,
        EXPOSURE_TWA = 3,
        EXPOSURE_STEL = 4,
        DEFICIENCY_WARNING = 5,
        DEFICIENCY_ALARM = 6,
        EXPOSURE_PEAK = 9,
        NA = 0xFF
    }
}
