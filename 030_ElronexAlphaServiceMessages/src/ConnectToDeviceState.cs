/*
 * Protobuf-net enum for the outcome of a device connection attempt, with wire values 0 to 5, plus
 * C# aliases that share those values.
 */
using ProtoBuf;

namespace Elronex.AlphaService.Messages
{
    [ProtoContract(Name = "ConnectToDeviceState")]
    public enum ConnectToDeviceState
    {
        /// <summary>
        /// UNKNOWN is 0, so default(ConnectToDeviceState) is UNKNOWN.
        /// </summary>
        [ProtoEnum(Name = "UNKNOWN", Value = 0)]
        UNKNOWN = 0,

        [ProtoEnum(Name = "SUCCESS", Value = 1)]
        SUCCESS = 1,

        [ProtoEnum(Name = "FAILED", Value = 2)]
        FAILED = 2,

        [ProtoEnum(Name = "REJECTED", Value = 3)]
        REJECTED = 3,

        [ProtoEnum(Name = "DEVICE_NOT_FOUND", Value = 4)]
        DEVICE_NOT_FOUND = 4,

        [ProtoEnum(Name = "DEVICE_ALREADY_BLOCKED", Value = 5)]
        DEVICE_ALREADY_BLOCKED = 5,

        // Names the device parts and the client use for the same wire values.
        Unknown = UNKNOWN, Undefined = UNKNOWN,
        /// <summary>
        /// Aliases carry no ProtoEnum attribute and only reuse numbers, so Ok and Connected
        /// serialize exactly as SUCCESS (1); ToString on a shared value may yield any of its names,
        /// so compare values, not strings.
        /// </summary>
        Ok = SUCCESS, Success = SUCCESS, Successful = SUCCESS, Connected = SUCCESS, DeviceConnectMessageAccepted = SUCCESS,
        Failed = FAILED, Error = FAILED, ConnectError = FAILED, FatalError = FAILED, Connection_Failure = FAILED,
        Rejected = REJECTED,
        NotFound = DEVICE_NOT_FOUND, DeviceNotConnected = DEVICE_NOT_FOUND, DoesNotExist = DEVICE_NOT_FOUND, NoFreeTagWriter = DEVICE_NOT_FOUND,
        Blocked = DEVICE_ALREADY_BLOCKED, Blocked_By_Other_Platform = DEVICE_ALREADY_BLOCKED, DeviceAlreadyConnected = DEVICE_ALREADY_BLOCKED,
        AlreadyConnected = DEVICE_ALREADY_BLOCKED, DeviceAlreadyInUse = DEVICE_ALREADY_BLOCKED, TagWriterInUse = DEVICE_ALREADY_BLOCKED
    }
}
