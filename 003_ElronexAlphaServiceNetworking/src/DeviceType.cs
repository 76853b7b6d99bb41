/*
 * Protobuf-serialized device kind whose wire values match the enum's numeric values.
 */
using ProtoBuf;

namespace Elronex.AlphaService.Networking
{
    [ProtoContract(Name = "DeviceType")]
    public enum DeviceType
    {
        [ProtoEnum(Name = "UNKNOWN", Value = 0x00)]
        UNKNOWN = 0,

        [ProtoEnum(Name = "LEGACY", Value = 0x01)]
        LEGACY = 1,

        [ProtoEnum(Name = "HUB", Value = 0x02)]
        HUB = 2,

        [ProtoEnum(Name = "ECB", Value = 0x03)]
        ECB = 3,

        [ProtoEnum(Name = "MONITORING", Value = 0x04)]
        MONITORING = 4,

        /// <summary>
        /// Alpha below is an alias with MONITORING's value 4, so it serializes exactly as
        /// MONITORING.
        /// </summary>
        [ProtoEnum(Name = "LUNARSIM", Value = 0x05)]
        LUNARSIM = 5,

        // The alphaCONTROL client's node.
        Alpha = MONITORING
    }
}
