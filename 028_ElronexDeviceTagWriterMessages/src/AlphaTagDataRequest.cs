/*
 * Declares a protobuf message contract with no fields of its own, so it encodes as an empty
 * message; fields read while decoding are kept in the extension object.
 */
using ProtoBuf;

#pragma warning disable CS1591, CS0612, CS3021, IDE1006
namespace Elronex.Device.TagWriter.Messages;

[global::ProtoBuf.ProtoContract(Name = @"AlphaTagDataRequest")]
public class AlphaTagDataRequest : global::ProtoBuf.IExtensible
{
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
}
