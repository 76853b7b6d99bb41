/*
 * Carries a vcn, vcn_source and is_relayed flag as protobuf fields 1 to 3, with no further
 * content. It has the same field layout as IcmLogoff but is a separate contract type.
 */
using System.ComponentModel;
using ProtoBuf;
namespace Elronex.Device.AlphaBase.Messages
{
    [global::ProtoBuf.ProtoContract(Name = @"IcmLogoffRequest")]
    public class IcmLogoffRequest : IAlphaBasePayloadMessage, IAlphaBaseMessageWithVcn, IAlphaBaseMessage, global::ProtoBuf.IExtensible
    {
        private int _vcn;
        /// <summary>
        /// Marked required, so it is always written, even when it is 0.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name = @"vcn", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int vcn
        {
            get { return _vcn; }
            set { _vcn = value; }
        }

        private int _vcn_source;
        /// <summary>
        /// Left off the wire at 0, and an absent field 2 reads back 0.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name = @"vcn_source", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int vcn_source
        {
            get { return _vcn_source; }
            set { _vcn_source = value; }
        }

        private bool _is_relayed;
        /// <summary>
        /// Written only when true, and it defaults to false when missing.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = false, Name = @"is_relayed", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(default(bool))]
        public bool is_relayed
        {
            get { return _is_relayed; }
            set { _is_relayed = value; }
        }
        /// <summary>
        /// Stores unknown fields seen while reading, created on demand, so they are emitted again
        /// when the message is re-serialized.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
