/*
 * Protobuf-net message holding one optional string in field 1. Reading it never yields null: an
 * unset value reads back as an empty string, so SerialNumberSpecified is the only way to tell
 * unset from an explicitly empty string.
 */
using System.Xml.Serialization;

namespace Elronex.Device.SLS.TagWriter.Messages
{
    [global::ProtoBuf.ProtoContract(Name = "M1TagTally")]
    public class M1TagTally : global::ProtoBuf.IExtensible
    {
        public M1TagTally() { }

        private string _SerialNumber;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = "SerialNumber", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string SerialNumber
        {
            get { return _SerialNumber ?? ""; }
            set { _SerialNumber = value; }
        }
        [XmlIgnore]
        public bool SerialNumberSpecified
        {
            get { return _SerialNumber != null; }
            // Turning the flag on while unset stores an empty string, which makes the field
            // present and written; turning it off sets null again.
            set { if (value == (_SerialNumber == default(string))) _SerialNumber = value ? this.SerialNumber : (string)null; }
        }
        private bool ShouldSerializeSerialNumber() => SerialNumberSpecified;
        private void ResetSerialNumber() => SerialNumberSpecified = false;

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}
