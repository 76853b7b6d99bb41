/*
 * Protobuf-net message with no declared fields, so it encodes as zero bytes; any fields read from
 * the wire are kept in the extension storage rather than dropped.
 */
using System.Xml.Serialization;

namespace Elronex.Device.SLS.TagWriter.Messages
{
    [global::ProtoBuf.ProtoContract(Name = "M1DiscoverTagRequest")]
    public class M1DiscoverTagRequest : global::ProtoBuf.IExtensible
    {
        public M1DiscoverTagRequest() { }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}
