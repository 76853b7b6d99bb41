/*
 * Protobuf-net message with one optional unsigned integer in field 1, written as a plain varint. A
 * nullable backing field records whether it was set, and the Specified, ShouldSerialize and Reset
 * members expose that presence to the serializer, so an explicit 0 is still written while an unset
 * value is not.
 */
using System.Xml.Serialization;

namespace Elronex.Device.SLS.TagWriter.Messages
{
    [global::ProtoBuf.ProtoContract(Name = "M1TagConfiguration")]
    public class M1TagConfiguration : global::ProtoBuf.IExtensible
    {
        public M1TagConfiguration() { }

        private uint? _PreferredBaseId;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = "PreferredBaseId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint PreferredBaseId
        {
            get { return _PreferredBaseId ?? default(uint); }
            set { _PreferredBaseId = value; }
        }
        [XmlIgnore]
        public bool PreferredBaseIdSpecified
        {
            get { return _PreferredBaseId != null; }
            // For example, turning the flag on for an unset field stores 0, and turning it off
            // returns the field to unset.
            set { if (value == (_PreferredBaseId == null)) _PreferredBaseId = value ? this.PreferredBaseId : (uint?)null; }
        }
        private bool ShouldSerializePreferredBaseId() => PreferredBaseIdSpecified;
        private void ResetPreferredBaseId() => PreferredBaseIdSpecified = false;

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}
