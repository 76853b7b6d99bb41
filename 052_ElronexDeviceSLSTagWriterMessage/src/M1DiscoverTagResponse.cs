/*
 * Protobuf-net message carrying an optional boolean result in field 1 and an optional nested
 * search-tag response in field 2. The nullable backing field lets the result tell an explicit
 * false apart from never set, while the nested message simply uses null for absent. Extension
 * storage holds any fields the contract does not declare.
 */
using System.Xml.Serialization;

namespace Elronex.Device.SLS.TagWriter.Messages
{
    [global::ProtoBuf.ProtoContract(Name = "M1DiscoverTagResponse")]
    public class M1DiscoverTagResponse : global::ProtoBuf.IExtensible
    {
        public M1DiscoverTagResponse() { }

        private bool? _result;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = "result", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool result
        {
            get { return _result ?? default(bool); }
            set { _result = value; }
        }
        [XmlIgnore]
        public bool resultSpecified
        {
            get { return _result != null; }
            // Acts only when the flag disagrees with presence: setting true while unset stores
            // false and marks it present, setting false while set clears it to null, and any other
            // call changes nothing.
            set { if (value == (_result == null)) _result = value ? this.result : (bool?)null; }
        }
        private bool ShouldSerializeresult() => resultSpecified;
        private void Resetresult() => resultSpecified = false;

        private TWN4SearchTagResponse _search_tag_response;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = "search_tag_response", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public TWN4SearchTagResponse search_tag_response
        {
            get { return _search_tag_response; }
            set { _search_tag_response = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}
