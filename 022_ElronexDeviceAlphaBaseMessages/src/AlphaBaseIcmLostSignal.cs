/*
 * Holds a single required vcn in protobuf field 1, plus an extension store for fields this class
 * does not declare.
 */
using ProtoBuf;
namespace Elronex.Device.AlphaBase.Messages
{
    [global::ProtoBuf.ProtoContract(Name = @"AlphaBaseIcmLostSignal")]
    public class AlphaBaseIcmLostSignal : IAlphaBaseMessageWithVcn, IAlphaBaseMessage, global::ProtoBuf.IExtensible
    {
        private int _vcn;
        /// <summary>
        /// Always written, even at 0, because it is marked required. A negative vcn costs ten bytes
        /// on the wire.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name = @"vcn", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int vcn
        {
            get { return _vcn; }
            set { _vcn = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
