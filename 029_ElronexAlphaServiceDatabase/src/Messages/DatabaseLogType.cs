/*
 * Protobuf-mapped log type enum with one member, serialized as value zero.
 */
using ProtoBuf;


namespace Elronex.AlphaService.Database.Messages {
    [ProtoContract(Name = "DatabaseLogType")]
    public enum DatabaseLogType {

        [ProtoEnum(Name = "ALPHASCOUT", Value = 0)]
        ALPHASCOUT = 0
    }
}
