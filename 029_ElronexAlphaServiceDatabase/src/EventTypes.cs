using System;

namespace Elronex.AlphaService.Database
{
    /// <summary>
    /// enumeration with the event type.
    /// </summary>
    [Flags]
    public enum EventTypes : long
    {
        /// <summary>
        /// default value.
        /// </summary>
        None = 0,

        /// <summary>
        /// POWER_LOST
        /// </summary>
        PowerLost = 1,

        /// <summary>
        /// BATT_LOW
        /// </summary>
        BatteryLow = 2,

        /// <summary>
        /// USB_LINK_LOST
        /// </summary>
        USBLinkLost = 4,

        /// <summary>
        /// LAN_LINK_LOST
        /// </summary>
        LANLinkLost = 8,

        /// <summary>
        /// ICM_LOGGED_OUT
        /// </summary>
        IcmLoggedOut = 0x10,

        /// <summary>
        /// RADIO_LINK_LOST
        /// </summary>
        RadioLinkLost = 0x20,

        /// <summary>
        /// empty
        /// </summary>
        Unused = 0x40,

        /// <summary>
        /// TEMPERATURE
        /// </summary>
        Temperature = 0x80,

        /// <summary>
        /// PRESSURE
        /// </summary>
        Pressure = 0x100,

        /// <summary>
        /// MOTION
        /// </summary>
        Motion = 0x200,

        /// <summary>
        /// MANUAL
        /// </summary>
        Manual = 0x400,

        /// <summary>
        /// TIMED_OUT
        /// </summary>
        RemainingTime = 0x800,

        /// <summary>
        /// CONFIG_MISSING
        /// </summary>
        ConfigMissing = 0x1000,

        /// <summary>
        /// WARM_UP
        /// </summary>
        WarmUp = 0x2000,

        /// <summary>
        /// MEASURING
        /// </summary>
        Measuring = 0x4000,

        /// <summary>
        /// CALIBRATING
        /// </summary>
        Calibrating = 0x8000,

        /// <summary>
        /// LOW_ALARM
        /// </summary>
        LowAlarm = 0x10000,

        /// <summary>
        /// HIGH_ALARM
        /// </summary>
        HighAlarm = 0x20000,

        /// <summary>
        /// SIGNAL_FAILURE
        /// </summary>
        SignalFailure = 0x40000,

        /// <summary>
        /// EVAC_REQ
        /// </summary>
        EvacReq = 0x80000,

        /// <summary>
        /// EVAC_REC
        /// </summary>
        EvacRec = 0x100000,

        /// <summary>
        /// EVAC_CONF
        /// </summary>
        EvacConf = 0x200000,

        /// <summary>
        /// ICM_CONNECTED
        /// </summary>
        IcmConnected = 0x400000,

        /// <summary>
        /// ALPHAMITTER_NONE
        /// </summary>
        AlphaMitterNone = 0x800000,

        /// <summary>
        /// ALPHAMITTER_CONN
        /// </summary>
        AlphaMitterConn = 0x1000000,

        /// <summary>
        /// ALPHAMITTER_LOST
        /// </summary>
        AlphaMitterLost = 0x2000000,

        /// <summary>
        /// PUMP_FAILURE
        /// </summary>
        PumpFailure = 0x4000000,

        /// <summary>
        /// EVAC_RESET
        /// </summary>
        EvacReset = 0x8000000,

        /// <summary>
        /// device added TIC.
        /// </summary>
        DeviceAddedTic = 0x10000000,

        /// <summary>
        /// device added Escape.
        /// </summary>
        DeviceAddedEscape = 0x20000000,

        /// <summary>
        /// device added 2nd man.
        /// </summary>
        DeviceAddedSecondMan = 0x40000000,

        /// <summary>
        /// device added Portable.
        /// </summary>
        DeviceAddedPortable = 0x80000000,
    };
}
