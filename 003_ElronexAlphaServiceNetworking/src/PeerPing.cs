/*
 * Defines the PeerPing contract that PeerBeacon sends and decodes. It holds a required node id,
 * the TCP port a receiver should connect back to, the device type used to drop hub-to-hub pings,
 * and optional name, IP, machine and display fields. Optional members left at their defaults ("",
 * 0, UNKNOWN) are omitted by protobuf-net. That keeps the payload small, which matters because
 * PeerBeacon prefixes it with a single length byte.
 */
using System.ComponentModel;
using ProtoBuf;

namespace Elronex.AlphaService.Networking
{
  
  [ProtoContract(Name=@"PeerPing")]
  public partial class PeerPing : IExtensible
  {
    private string _node_id;

      /// <summary>
      /// Always written. PeerBeacon drops received pings whose id is empty or whitespace.
      /// </summary>
      [ProtoMember(1, IsRequired = true, Name=@"node_id", DataFormat = DataFormat.Default)]
    public string node_id
    {
      get { return _node_id; }
      set { _node_id = value; }
    }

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
    private int _port;

      /// <summary>
      /// PeerBeacon fills this with its reconnect port, and the receiver connects there instead of
      /// to the UDP source port. A value of 0 is omitted.
      /// </summary>
      [ProtoMember(4, IsRequired = false, Name=@"port", DataFormat = DataFormat.TwosComplement)]
      [DefaultValue(default(int))]
    public int port
    {
      get { return _port; }
      set { _port = value; }
    }

    private string _machine_name = @"";

      [ProtoMember(5, IsRequired = false, Name = @"machine_name", DataFormat = DataFormat.Default)]
    [DefaultValue(@"")]
    public string machine_name
    {
      get { return _machine_name; }
      set { _machine_name = value; }
    }
    private string _display_name = @"";

      [ProtoMember(6, IsRequired = false, Name = @"display_name", DataFormat = DataFormat.Default)]
    [DefaultValue(@"")]
    public string display_name
    {
      get { return _display_name; }
      set { _display_name = value; }
    }
    private DeviceType _device_type = DeviceType.UNKNOWN;

      /// <summary>
      /// Compared on receipt: a hub ignores pings whose device type is HUB.
      /// </summary>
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
  }

}
