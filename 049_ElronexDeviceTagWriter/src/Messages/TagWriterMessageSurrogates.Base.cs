/*
 * Declares the typed surrogate contract, which MessageSurrogate implements, a contract for giving
 * a surrogate a settable TargetDevice, and the AlphaScout command codes.
 */
using Elronex.Device.Base;
using Elronex.Library.Extensions;
using NLog;
using System.IO;
using static Elronex.Library.Extensions.StreamExtensions;

namespace Elronex.Device.TagWriter.Messages
{
    #region message surrogate base definitions

    #region interfaces

    internal interface IMessageSurrogate<TMessage> where TMessage : class
    {
        void WriteToStream(TMessage messageData, Stream stream);

        void ReadFromStream(TMessage messageData, Stream stream);
    }

    internal interface IAlphaScoutMessageSurrogate
    {
        TargetDevice Device { get; set; }
    }

    #endregion interfaces

    #region enums

    /// <summary>
    /// Request and response codes pair up with a difference of 0x10, such as 0x01/0x11 and
    /// 0x0C/0x1C. Alive is the exception, at 0xFF/0xAF. The negative values pair as -1/-2 through
    /// -9/-10 and, unlike the hex codes, cannot be sent as a single unsigned byte.
    /// </summary>
    internal enum AlphaScoutMessageCommand
    {
        RequestSettings = 0x01,
        ResponseSettings = 0x11,
        RequestAlive = 0xFF,
        ResponseAlive = 0xAF,
        RequestCalibration = 0x0C,
        ResponseCalibration = 0x1C,
        RequestClearMemory = 0x0B,
        ResponseClearMemory = 0x1B,
        RequestClockDate = 0x08,
        ResponseClockDate = 0x18,
        RequestClockTime = 0x09,
        ResponseClockTime = 0x19,
        RequestCylinderType = 0x05,
        ResponseCylinderType = 0x15,
        RequestDataPages = 0x02,
        ResponseDataPages = 0x12,
        RequestLastingTimeForFirefighterName = 0x0E,
        ResponseLastingTimeForFirefighterName = 0x1E,
        RequestPressureAlarm = 0x03,
        ResponsePressureAlarm = 0x13,
        RequestRadioModuleInformation = 0x0F,
        ResponseRadioModuleInformation = 0x1F,
        RequestRedundantAlarm = 0x06,
        ResponseRedundantAlarm = 0x16,
        RequestReset = 0x0A,
        ResponseReset = 0x1A,
        RequestSelfTest = 0x07,
        ResponseSelfTest = 0x17,
        RequestTemperatureAlarm = 0x04,
        ResponseTemperatureAlarm = 0x14,
        RequestTimeRemainingCalculation = 0x0D,
        ResponseTimeRemainingCalculation = 0x1D,
        RequestConfiguration = -1,
        ResponseConfiguration = -2,
        RequestDeviceData = -3,
        ResponseDeviceData = -4,
        RequestGetSettings = -5,
        ResponseGetSettings = -6,
        RequestSetSettings = -7,
        ResponseSetSettings = -8,
        RequestReadLog = -9,
        ResponseReadLog = -10,
    }

    #endregion enums

    #endregion message surrogate base definitions
}
