/*
 * Defines three protobuf-net message contracts for peer authentication. PeerAuthenticate carries a
 * single required string id. PeerAuthReject and PeerAuthAccept declare no fields, so their message
 * type alone carries the meaning. Each class keeps an extension object, which protobuf-net uses to
 * hold fields the class does not declare.
 */
using ProtoBuf;

namespace Elronex.AlphaService.Networking
{
  [ProtoContract(Name = @"PeerAuthenticate")]
  public partial class PeerAuthenticate : IExtensible
  {
    private string _id;

    /// <summary>
    /// IsRequired makes protobuf-net always write field 1, even when it holds a default value.
    /// </summary>
    [ProtoMember(1, IsRequired = true, Name = @"id", DataFormat = DataFormat.Default)]
    public string id
    {
      get { return _id; }
      set { _id = value; }
    }

    #region Implementation of IExtensible

    /// <summary>
    /// Starts null and is created lazily by Extensible.GetExtensionObject, only when
    /// createIfMissing is true.
    /// </summary>
    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    #endregion
  }

  [ProtoContract(Name=@"PeerAuthReject")]
  public partial class PeerAuthReject : IExtensible
  {

    #region Implementation of IExtensible

    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    #endregion
  }

  [ProtoContract(Name=@"PeerAuthAccept")]
  public partial class PeerAuthAccept : IExtensible
  {

    #region Implementation of IExtensible

    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    #endregion
  }
}
