/*
 * Two wire values, 1 and 2; the other names are aliases, so Error equals Failed, and 0 has no
 * name.
 */
namespace Elronex.Device.SLS.TagWriter.Messages
{
    [global::ProtoBuf.ProtoContract(Name = "SLSSettingsState")]
    public enum SLSSettingsState
    {
        [global::ProtoBuf.ProtoEnum(Name = "SUCCESS", Value = 1)]
        SUCCESS = 1,
        [global::ProtoBuf.ProtoEnum(Name = "FAILED", Value = 2)]
        FAILED = 2,
        Success = SUCCESS,
        Failed = FAILED,
        Error = FAILED
    }
}
