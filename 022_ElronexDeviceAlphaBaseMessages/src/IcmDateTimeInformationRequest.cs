/*
 * Carries a vcn, a vcn_source and an is_relayed flag as protobuf fields 1 to 3, with no further
 * payload. The class also takes part in IAlphaBasePayloadMessage and IAlphaBaseMessageWithVcn.
 */
using System.ComponentModel;
using ProtoBuf;
namespace Elronex.Device.AlphaBase.Messages
{
    [global::ProtoBuf.ProtoContract(Name = @"IcmDateTimeInformationRequest")]
    public class IcmDateTimeInformationRequest : IAlphaBasePayloadMessage, IAlphaBaseMessageWithVcn, IAlphaBaseMessage, global::ProtoBuf.IExtensible
    {

        private int _vcn;
        /// <summary>
        /// Required, so protobuf-net writes it even when it is 0.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name = @"vcn", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int vcn
        {
            get { return _vcn; }
            set { _vcn = value; }
        }

        private int _vcn_source;
        /// <summary>
        /// Optional. A value of 0 equals the default, is left off the wire, and is what a message
        /// without field 2 reads back.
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
        /// False is never written, and an absent field reads as false.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = false, Name = @"is_relayed", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(default(bool))]
        public bool is_relayed
        {
            get { return _is_relayed; }
            set { _is_relayed = value; }
        }
        /// <summary>
        /// Holds fields that protobuf-net did not recognise while reading. The store is created
        /// only when first needed, so those fields survive re-serialization.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
