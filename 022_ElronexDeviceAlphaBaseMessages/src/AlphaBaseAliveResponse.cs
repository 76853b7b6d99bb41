/*
 * Defines a protobuf-net message that declares no fields, so serializing it writes nothing except
 * unknown fields kept in its extension store.
 */
using ProtoBuf;
namespace Elronex.Device.AlphaBase.Messages
{
    [global::ProtoBuf.ProtoContract(Name = @"AlphaBaseAliveResponse")]
    public class AlphaBaseAliveResponse : IAlphaBaseMessage, global::ProtoBuf.IExtensible
    {
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
