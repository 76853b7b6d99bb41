/*
 * Declares protobuf-net contracts for querying a peer node's state. PeerNodeStateRequest is empty.
 * PeerNodeStateResponse carries the node's id, name, IP, machine name, display name and device
 * type, plus a list of PeerNodeStateResponsePeerItem entries, each describing a remote peer by id,
 * host, port, state and direction. Optional fields start at the value named by their DefaultValue,
 * so protobuf-net leaves them off the wire while they keep it. Required ids are always written.
 * Both messages are also marked Serializable, and each keeps an extension object for undeclared
 * fields.
 */
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace Elronex.AlphaService.Networking
{
  [ProtoContract(Name = @"PeerNodeStateResponse")]
  [System.Serializable]
  public partial class PeerNodeStateResponse : IExtensible
  {
    private string _node_id;

    /// <summary>
    /// Required field, so protobuf-net always writes it.
    /// </summary>
    [ProtoMember(1, IsRequired = true, Name = @"node_id", DataFormat = DataFormat.Default)]
    public string node_id
    {
      get { return _node_id; }
      set { _node_id = value; }
    }

    /// <summary>
    /// The initializer matches DefaultValue. An empty name is omitted on send, and the reader's own
    /// initializer restores "".
    /// </summary>
    private string _node_name = @"";

    [ProtoMember(2, IsRequired = false, Name = @"node_name", DataFormat = DataFormat.Default)]
    [DefaultValue(@"")]
    public string node_name
    {
      get { return _node_name; }
      set { _node_name = value; }
    }
    private string _ip = @"";

    [ProtoMember(3, IsRequired = false, Name = @"ip", DataFormat = DataFormat.Default)]
    [DefaultValue(@"")]
    public string ip
    {
      get { return _ip; }
      set { _ip = value; }
    }
    private string _machine_name = @"";

    [ProtoMember(4, IsRequired = false, Name = @"machine_name", DataFormat = DataFormat.Default)]
    [DefaultValue(@"")]
    public string machine_name
    {
      get { return _machine_name; }
      set { _machine_name = value; }
    }
    private string _display_name = @"";

    [ProtoMember(5, IsRequired = false, Name = @"display_name", DataFormat = DataFormat.Default)]
    [DefaultValue(@"")]
    public string display_name
    {
      get { return _display_name; }
      set { _display_name = value; }
    }
    /// <summary>
    /// Get-only property: protobuf-net adds decoded items to this existing list instead of
    /// assigning a new one. An empty list writes nothing for field 6.
    /// </summary>
    private readonly List<PeerNodeStateResponsePeerItem> _peer_items = new List<PeerNodeStateResponsePeerItem>();

    [ProtoMember(6, Name = @"peer_items", DataFormat = DataFormat.Default)]
    public List<PeerNodeStateResponsePeerItem> peer_items
    {
      get { return _peer_items; }
    }

    /// <summary>
    /// Written as a plain integer. UNKNOWN matches the default and is omitted.
    /// </summary>
    private DeviceType _device_type = DeviceType.UNKNOWN;

    [ProtoMember(7, IsRequired = false, Name = @"device_type", DataFormat = DataFormat.TwosComplement)]
    [DefaultValue(DeviceType.UNKNOWN)]
    public DeviceType device_type
    {
      get { return _device_type; }
      set { _device_type = value; }
    }

    #region Implementation of IExtensible

    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    #endregion

    /// <summary>
    /// Inbound and Outbound reuse the values 0 and 1, so in code and on the wire they are the same
    /// as incoming and outgoing.
    /// </summary>
    [ProtoContract(Name = @"PeerItemConnectionDirection")]
    public enum PeerItemConnectionDirection
    {
      
            [ProtoEnum(Name = @"incoming", Value = 0)]
      incoming = 0,
            [ProtoEnum(Name = @"outgoing", Value = 1)]
      outgoing = 1,
      Inbound = incoming,
      Outbound = outgoing,
    }

    [ProtoContract(Name = @"PeerItemState")]
    public enum PeerItemState
    {
      
            /// <summary>
            /// The @ escapes the C# keyword; the wire name is "new".
            /// </summary>
            [ProtoEnum(Name = @"new", Value = 0)]
      @new = 0,
            [ProtoEnum(Name = @"authenticating", Value = 1)]
      authenticating = 1,
            [ProtoEnum(Name = @"connected", Value = 2)]
      connected = 2,
            [ProtoEnum(Name = @"disconnected", Value = 3)]
      disconnected = 3,
    }

    [ProtoContract(Name = @"PeerNodeStateResponsePeerItem")]
    [System.Serializable]
    public partial class PeerNodeStateResponsePeerItem : IExtensible
    {
      /// <summary>
      /// Required, like the node id of the outer message.
      /// </summary>
      private string _remote_node_id;

      [ProtoMember(1, IsRequired = true, Name = @"remote_node_id", DataFormat = DataFormat.Default)]
      public string remote_node_id
      {
        get { return _remote_node_id; }
        set { _remote_node_id = value; }
      }

      private string _remote_host = @"";

      [ProtoMember(2, IsRequired = false, Name = @"remote_host", DataFormat = DataFormat.Default)]
      [DefaultValue(@"")]
      public string remote_host
      {
        get { return _remote_host; }
        set { _remote_host = value; }
      }

      private int _remote_port;

      /// <summary>
      /// A port of 0 matches the default and is not written.
      /// </summary>
      [ProtoMember(3, IsRequired = false, Name = @"remote_port", DataFormat = DataFormat.TwosComplement)]
      [DefaultValue(default(int))]
      public int remote_port
      {
        get { return _remote_port; }
        set { _remote_port = value; }
      }

    /// <summary>
    /// The default is connected (2), not the zero value. A connected item omits this field, and a
    /// reader that finds the field missing gets connected.
    /// </summary>
    private PeerItemState _state = PeerItemState.connected;
      [ProtoMember(4, IsRequired = false, Name=@"state", DataFormat = DataFormat.TwosComplement)]
      [DefaultValue(PeerItemState.connected)]
      public PeerItemState state
      {
        get { return _state;}
        set { _state = value;}
      }

    /// <summary>
    /// incoming (0) is the default, so incoming items omit this field.
    /// </summary>
    private PeerItemConnectionDirection _direction = PeerItemConnectionDirection.incoming;
      [ProtoMember(5, IsRequired = false, Name=@"direction", DataFormat = DataFormat.TwosComplement)]
      [DefaultValue(PeerItemConnectionDirection.incoming)]
      public PeerItemConnectionDirection direction
      {
        get { return _direction;}
        set { _direction = value;}
      }
      #region Implementation of IExtensible

      private IExtension extensionObject;
      IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

      #endregion
    }
  }

  [ProtoContract(Name = @"PeerNodeStateRequest")]
  [System.Serializable]
  public partial class PeerNodeStateRequest : IExtensible
  {
    #region Implementation of IExtensible

    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

    #endregion
  }

}
