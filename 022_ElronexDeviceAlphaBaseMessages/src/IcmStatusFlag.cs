/*
 * A [Flags] enum of bits in an ICM status value; a status combines flags with bitwise OR, so
 * OnLocation | LowBatteryAlarm gives 4 + 2048 = 2052.
 */
using System;

namespace Elronex.Device.AlphaBase.Messages
{
    /// <summary>
    /// Status flags reported in ICM status messages.
    /// </summary>
    [Flags]
    public enum IcmStatusFlag
    {
        /// <summary>
        /// HasFlag(None) is true for every value, so test for no flags with == None.
        /// </summary>
        None = 0,

        PassAlarmConfirmedOnBase = 1 << 0,
        /// <summary>
        /// Bit 1 (value 2) has no name, as does bit 5 (value 32).
        /// </summary>
        OnLocation = 1 << 2,
        OnWayBack = 1 << 3,

        AltairLost = 1 << 4,

        WithdrawalAlarm = 1 << 6,
        WithdrawalConfirmed = 1 << 7,

        PassAlarmByLackOfMotion = 1 << 8,
        PassAlarmByManual = 1 << 9,
        TemperatureAlarm = 1 << 10,
        LowBatteryAlarm = 1 << 11,

        EvacuationAlarmReceived = 1 << 12,
        EvacuationAlarmConfirmed = 1 << 13,

        AlphaMitterLost = 1 << 14,
        AlphaHudLost = 1 << 15,

        // Flags the host sets itself for a manually set incident state.
        MANUALLY_CONSIDERED_ON_LOCATION = 1 << 16,
        SELECTED_ACCESSORIES_END_BREATHING = 1 << 17,

        // Other names callers use for the flags above.
        FLASH_LIGHT = PassAlarmConfirmedOnBase,
        /// <summary>
        /// Aliases share the numeric value of their target, so testing either name checks the same
        /// bit, and ToString may print either name.
        /// </summary>
        IndicationLost = OnLocation,
        RequestLost = OnWayBack,
        DeviceNotConnected = AltairLost,
        AlarmPressureReached = WithdrawalAlarm,
        AcknowledgedAlarmPressureReached = WithdrawalConfirmed,
        Passalarm = PassAlarmByLackOfMotion,
        /// <summary>
        /// Passalarm, STATUS_TELEMETRY_MAN_DOWN and STATUS_LAMP_SELF_CHECK_RESULT all equal bit 8,
        /// value 256.
        /// </summary>
        STATUS_TELEMETRY_MAN_DOWN = PassAlarmByLackOfMotion,
        STATUS_LAMP_SELF_CHECK_RESULT = PassAlarmByLackOfMotion,
        ManPass = PassAlarmByManual,
        STATUS_TELEMETRY_ALARM = PassAlarmByManual,
        ESCAPE_ACCEPTANCE_BUTTON_DISABLE_BIT = PassAlarmByManual,
        TemperatureHigh = TemperatureAlarm,
        BatteryLow = LowBatteryAlarm,
        STATUS_BATTERY_LOW = LowBatteryAlarm,
        EVACUATION_ALARM_RECEIVED = EvacuationAlarmReceived,
        EVACUATION_ALARM_CONFIRMED = EvacuationAlarmConfirmed,
        AlphaMitterConnectionDisturbed = AlphaMitterLost,
    }
}
