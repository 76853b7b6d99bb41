/*
 * Carries only a required vcn as protobuf field 1, and keeps any unrecognised fields in an
 * extension store so they survive a round trip.
 */
using ProtoBuf;
namespace Elronex.Device.AlphaBase.Messages
{
    [global::ProtoBuf.ProtoContract(Name = @"AlphaBaseIcmGoodSignal")]
    public class AlphaBaseIcmGoodSignal : IAlphaBaseMessageWithVcn, IAlphaBaseMessage, global::ProtoBuf.IExtensible
    {
        private int _vcn;
        /// <summary>
        /// IsRequired makes protobuf-net write vcn even when it is 0. Negative values take ten
        /// bytes as two's-complement varints.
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
