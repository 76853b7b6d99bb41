/*
 * Carries a vcn, vcn_source and is_relayed as protobuf fields 1 to 3 and nothing else. It is the
 * header-only partner of the response type that adds a name string.
 */
using System.ComponentModel;
using ProtoBuf;
namespace Elronex.Device.AlphaBase.Messages
{
    [global::ProtoBuf.ProtoContract(Name = @"IcmFirefighterNameRequest")]
    public class IcmFirefighterNameRequest : IAlphaBasePayloadMessage, IAlphaBaseMessageWithVcn, IAlphaBaseMessage, global::ProtoBuf.IExtensible
    {
        private int _vcn;
        /// <summary>
        /// Required, so it is always serialized, even at 0. Negative values take ten-byte varints.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name = @"vcn", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int vcn
        {
            get { return _vcn; }
            set { _vcn = value; }
        }
        private int _vcn_source;
        /// <summary>
        /// Optional. The default 0 is not written and is what an absent field reads back.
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
        /// False matches the default and is not written.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = false, Name = @"is_relayed", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(default(bool))]
        public bool is_relayed
        {
            get { return _is_relayed; }
            set { _is_relayed = value; }
        }
        /// <summary>
        /// Stores fields that protobuf-net could not map while reading, created on demand, so they
        /// are re-emitted on serialization.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
