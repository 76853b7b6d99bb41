/*
 * Protobuf message carrying one optional byte array as field 1, with no interpretation of its
 * contents. Fields it has no member for are kept in an extension object, so they survive a
 * read-and-write round trip.
 */
namespace Elronex.Device.AlphaBase.Messages
{
    using ProtoBuf;
    [ProtoContract(Name = @"AlphaBaseRawData")]
    public class AlphaBaseRawData :  global::ProtoBuf.IExtensible
    {
        private byte[] _bytes;
        [ProtoMember(1, IsRequired = false, Name = @"bytes", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [System.ComponentModel.DefaultValue(null)]
        public byte[] bytes
        {
            get { return _bytes; }
            set { _bytes = value; }
        }
        /// <summary>
        /// Store for unknown fields, created on demand through Extensible.GetExtensionObject.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}
