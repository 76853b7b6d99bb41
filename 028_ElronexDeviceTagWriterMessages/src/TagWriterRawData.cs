/*
 * Protobuf message wrapping one opaque byte array in field 1. It keeps unknown fields in a lazily
 * created extension object.
 */
using System.ComponentModel;
using ProtoBuf;

#pragma warning disable CS1591, CS0612, CS3021, IDE1006
namespace Elronex.Device.TagWriter.Messages;

[global::ProtoBuf.ProtoContract(Name = @"TagWriterRawData")]
public class TagWriterRawData : global::ProtoBuf.IExtensible
{
    private byte[] _bytes;
    /// <summary>
    /// If field 1 is absent when decoding, bytes stays null. Readers must allow for null as well as
    /// empty.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"bytes", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(byte[]))]
    public byte[] bytes
    {
        get => _bytes;
        set => _bytes = value;
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
}
