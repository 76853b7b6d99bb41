/*
 * protobuf-net contract carrying a single node identifier string on tag 1, marked required. The
 * identifier has no initializer or DefaultValue, so it stays null until set or read. Its extension
 * object keeps unrecognised tags so they are written back out on re-serialization.
 */
#pragma warning disable CS1591, CS0612, CS3021, IDE1006
namespace Elronex.AlphaControl
{

  [global::ProtoBuf.ProtoContractAttribute(Name=@"NetworkingNodeDisconnect")]
  public partial class NetworkingNodeDisconnect : global::ProtoBuf.IExtensible
  {
    private string _node_id;
    [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name=@"node_id", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string node_id
    {
      get { return _node_id; }
      set { _node_id = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

}

#pragma warning restore CS1591, CS0612, CS3021, IDE1006
