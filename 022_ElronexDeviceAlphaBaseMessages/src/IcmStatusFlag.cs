using System;

namespace Elronex.Device.AlphaBase.Messages
{
    /// <summary>
    /// Status flags reported in ICM status messages.
    /// </summary>
    [Flags]
    public enum IcmStatusFlag
    {
        None = 0,

        /// <summary>
        /// Bits 1 and 5 are unassigned, so values must be combined and tested by mask rather than
        /// compared as consecutive numbers.
        /// </summary>
        PassAlarmConfirmedOnBase = 1 << 0,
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
    }
}
