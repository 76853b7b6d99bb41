/*
 * Lists the steps an AlphaScout logon can be at, as held in the logon_sequence field of
 * TelemetryStateIcmAlphaScout, which writes each value to the wire as its integer. Most steps come
 * as three values in a row: request sent, response received and not supported.
 */
using ProtoBuf;

namespace Elronex.AlphaService.Telemetry.Messages
{
    public enum AlphaScoutLogonSequence
    {
        /// <summary>
        /// New is 0, the zero value of the enum, so a logon_sequence field that was never set or
        /// never sent reads as New.
        /// </summary>
        New = 0,

        SetParameterRequestSent = 1,
        SetParameterResponseReceived = 2,
        SetParameterNotSupported = 3,

        GetFirmwareVersionRequestSent = 4,
        GetFirmwareVersionResponseReceived = 5,
        GetFirmwareVersionNotSupported = 6,

        SetRadiomoduleSerialRequestSent = 7,
        SetRadiomoduleSerialResponseReceived = 8,
        SetRadiomoduleSerialNotSupported = 9,

        /// <summary>
        /// The lock step alone has two further outcomes, locked (13) and timeout reached (14), so
        /// the serial number step starts at 15 rather than 13.
        /// </summary>
        RequestingLockRequestSent = 10,
        RequestingLockResponseReceived = 11,
        RequestingLockNotSupported = 12,
        RequestingLockLocked = 13,
        RequestingLockTimeoutReached = 14,

        GetSerialNumberRequestSent = 15,
        GetSerialNumberResponseReceived = 16,
        GetSerialNumberNotSupported = 17,

        GetBasestationRequestSent = 18,
        GetBasestationResponseReceived = 19,
        GetBasestationNotSupported = 20,

        GetDataRequestSent = 21,
        GetDataResponseReceived = 22,
        GetDataNotSupported = 23,

        GetAltairDataRequestSent = 24,
        GetAltairDataResponseReceived = 25,
        GetAltairDataNotSupported = 26
    }
}
