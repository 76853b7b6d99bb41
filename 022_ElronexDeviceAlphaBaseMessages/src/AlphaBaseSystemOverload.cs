/*
 * Declares a protobuf-net message with no fields of its own, so it serializes to nothing but any
 * unknown fields kept in its extension store.
 */
using ProtoBuf;
namespace Elronex.Device.AlphaBase.Messages
{
    [global::ProtoBuf.ProtoContract(Name = @"AlphaBaseSystemOverload")]
    public class AlphaBaseSystemOverload : IAlphaBaseMessage, global::ProtoBuf.IExtensible
    {
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
