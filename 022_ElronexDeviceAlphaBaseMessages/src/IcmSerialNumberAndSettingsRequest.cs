/*
 * Defines the protobuf-net message that asks the ICM for its settings. It has the same three
 * header fields as the other requests, each a property over a private field on a fixed field
 * number.
 */
using ProtoBuf;
using System.ComponentModel;
#pragma warning disable CS1591

namespace Elronex.Device.AlphaBase.Messages
{
    /// <summary>
    /// Asks the Icm to respond with its version and configuration settings.
    /// </summary>
    [ProtoContract(Name = @"IcmSerialNumberAndSettingsRequest")]
    public class IcmSerialNumberAndSettingsRequest : IAlphaBasePayloadMessage, IAlphaBaseMessageWithVcn, IAlphaBaseMessage, global::ProtoBuf.IExtensible
    {
        private int _vcn;
        private int _vcn_source;
        private bool _is_relayed;

        /// <summary>
        /// Required, so vcn is always written, even at 0. The varint encoding makes negatives ten
        /// bytes long.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"vcn", DataFormat = DataFormat.TwosComplement)]
        public int vcn
        {
            get => _vcn;
            set => _vcn = value;
        }
        [ProtoMember(2, IsRequired = false, Name = @"vcn_source", DataFormat = DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int vcn_source
        {
            get => _vcn_source;
            set => _vcn_source = value;
        }
        /// <summary>
        /// DefaultValue false means a false is not written, and a message without field 3 reads as
        /// false.
        /// </summary>
        [ProtoMember(3, IsRequired = false, Name = @"is_relayed", DataFormat = DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(default(bool))]
        public bool is_relayed
        {
            get => _is_relayed;
            set => _is_relayed = value;
        }
        /// <summary>
        /// Unknown fields from a reader end up here via Extensible.GetExtensionObject, which is
        /// lazy unless createIfMissing is true.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}
