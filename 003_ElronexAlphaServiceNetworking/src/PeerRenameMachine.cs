/*
 * Defines a protobuf-net message with a required machine_name and an optional new_name.
 */
using System.ComponentModel;
using ProtoBuf;

namespace Elronex.AlphaService.Networking
{
  [ProtoContract(Name = @"PeerRenameMachine")]
  public partial class PeerRenameMachine : IExtensible
  {
    private string _machine_name;

    [ProtoMember(1, IsRequired = true, Name = @"machine_name", DataFormat = DataFormat.Default)]
    public string machine_name
    {
      get { return _machine_name; }
      set { _machine_name = value; }
    }

    private string _new_name = @"";

    /// <summary>
    /// Defaults to the empty string, so an empty new_name is left off the wire and read back as "".
    /// </summary>
    [ProtoMember(2, IsRequired = false, Name = @"new_name", DataFormat = DataFormat.Default)]
    [DefaultValue(@"")]
    public string new_name
    {
      get { return _new_name; }
      set { _new_name = value; }
    }

    #region Implementation of IExtensible

    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

    #endregion
  }
}
