/*
 * Protobuf-net message with two independent optional fields, a boolean in field 1 and an unsigned
 * integer in field 2. Each field uses a nullable backing field, so false or 0 can be sent on
 * purpose while an unset field is skipped through its ShouldSerialize method. Its Reset method
 * returns the field to unset.
 */
using System.Xml.Serialization;

namespace Elronex.Device.SLS.TagWriter.Messages
{
    [global::ProtoBuf.ProtoContract(Name = "TagCpsMode")]
    public class TagCpsMode : global::ProtoBuf.IExtensible
    {
        public TagCpsMode() { }

        private bool? _CpsMode;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = "CpsMode", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool CpsMode
        {
            get { return _CpsMode ?? default(bool); }
            set { _CpsMode = value; }
        }
        [XmlIgnore]
        public bool CpsModeSpecified
        {
            get { return _CpsMode != null; }
            // Turning the flag on while unset stores false and marks it present, turning it off
            // clears it, and repeating the current state does nothing.
            set { if (value == (_CpsMode == null)) _CpsMode = value ? this.CpsMode : (bool?)null; }
        }
        private bool ShouldSerializeCpsMode() => CpsModeSpecified;
        private void ResetCpsMode() => CpsModeSpecified = false;

        private uint? _Volume;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = "Volume", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint Volume
        {
            get { return _Volume ?? default(uint); }
            set { _Volume = value; }
        }
        [XmlIgnore]
        public bool VolumeSpecified
        {
            get { return _Volume != null; }
            // Same presence rule as CpsModeSpecified: turning VolumeSpecified on while unset
            // stores 0.
            set { if (value == (_Volume == null)) _Volume = value ? this.Volume : (uint?)null; }
        }
        private bool ShouldSerializeVolume() => VolumeSpecified;
        private void ResetVolume() => VolumeSpecified = false;

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}
