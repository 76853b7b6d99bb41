/*
 * Protobuf-net message wrapping one signed 32-bit value in field 1, where a negative value takes a
 * ten-byte varint. Because the backing field is not nullable and its declared default is 0, a zero
 * is not written and an absent field reads back as 0, so the two look the same.
 */
namespace Elronex.Device.SLS.TagWriter.Messages
{
    [global::ProtoBuf.ProtoContract(Name = "SLSSettingsValueInt")]
    public class SLSSettingsValueInt : global::ProtoBuf.IExtensible
    {
        public SLSSettingsValueInt() { }

        private int _value;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = "value", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int value
        {
            get { return _value; }
            set { _value = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}
