#pragma warning disable CS1591, CS0612, CS3021, IDE1006
namespace Elronex.AlphaService.Messages
{

  [global::ProtoBuf.ProtoContractAttribute(Name=@"AvailableCloudConnectionResponse")]
  public partial class AvailableCloudConnectionResponse : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Each initializer matches the DefaultValue on its property. A fresh instance therefore writes
    /// none of these members, and a message missing a tag reads back the same as one that sent the
    /// default.
    /// </summary>
    private string _name = "";
    private int _version_major;
    private int _version_minor;
    private int _version_build;
    private int _version_revision;
    private string _node_name = "";
    private string _customer_name = "";
    /// <summary>
    /// iot and rest share the nested Connection contract. When one is null its tag is not written
    /// and a reader leaves it null, so check for null before reading state.
    /// </summary>
    private AvailableCloudConnectionResponse.Connection _iot = null;
    private AvailableCloudConnectionResponse.Connection _rest = null;
    private bool _is_registered;
    /// <summary>
    /// DeviceType numbering starts at 1, so default(DeviceType) would be 0, which names no member.
    /// The initializer sets UNKNOWN so an unset or absent field still holds a named value.
    /// </summary>
    private AvailableCloudConnectionResponse.DeviceType _device_type = AvailableCloudConnectionResponse.DeviceType.UNKNOWN;
    private int _response_counter;
    /// <summary>
    /// These are the raw bytes behind both session_guid and SessionGuid. They stay null until set
    /// or read from tag 13, and this is the only state the two properties share.
    /// </summary>
    private byte[] _session_guid = null;

    /// <summary>
    /// SessionGuid is a Guid view over _session_guid and is not itself a contract member, because
    /// it has no ProtoMember attribute.
    /// </summary>
    public System.Guid SessionGuid {
      // A null array yields Guid.Empty. Otherwise the Guid constructor needs exactly 16 bytes and
      // throws for any other length, so a short array received on tag 13 fails here rather than
      // during deserialization.
      get { return _session_guid == null ? System.Guid.Empty : new System.Guid( _session_guid ); }
      // ToByteArray always produces 16 bytes, so a Guid set here reads back unchanged. The field
      // is never null afterwards, so tag 13 is written from then on.
      set { _session_guid = value.ToByteArray(); }
    }

    /// <summary>
    /// Tag numbers 1 to 13 are the wire identity of each member. Renaming a property is harmless,
    /// but renumbering or reusing a tag breaks peers that read the existing layout.
    /// </summary>
    [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, Name=@"name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string name
    {
      get { return _name; }
      set { _name = value; }
    }
    /// <summary>
    /// ZigZag keeps small signed values short: version_major 2 is sent as varint 4, and -1 as
    /// varint 1 instead of the ten bytes a plain varint spends on a negative int. Writer and reader
    /// must agree on the format for each tag.
    /// </summary>
    [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name=@"version_major", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int version_major
    {
      get { return _version_major; }
      set { _version_major = value; }
    }
    [global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = false, Name=@"version_minor", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int version_minor
    {
      get { return _version_minor; }
      set { _version_minor = value; }
    }
    [global::ProtoBuf.ProtoMemberAttribute(4, IsRequired = false, Name=@"version_build", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int version_build
    {
      get { return _version_build; }
      set { _version_build = value; }
    }
    [global::ProtoBuf.ProtoMemberAttribute(5, IsRequired = false, Name=@"version_revision", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int version_revision
    {
      get { return _version_revision; }
      set { _version_revision = value; }
    }
    [global::ProtoBuf.ProtoMemberAttribute(6, IsRequired = false, Name=@"node_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string node_name
    {
      get { return _node_name; }
      set { _node_name = value; }
    }
    [global::ProtoBuf.ProtoMemberAttribute(7, IsRequired = false, Name=@"customer_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string customer_name
    {
      get { return _customer_name; }
      set { _customer_name = value; }
    }
    /// <summary>
    /// A Connection is written as a length-prefixed nested message under tag 8, with tag 9 used for
    /// rest.
    /// </summary>
    [global::ProtoBuf.ProtoMemberAttribute(8, IsRequired = false, Name=@"iot", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public AvailableCloudConnectionResponse.Connection iot
    {
      get { return _iot; }
      set { _iot = value; }
    }
    [global::ProtoBuf.ProtoMemberAttribute(9, IsRequired = false, Name=@"rest", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public AvailableCloudConnectionResponse.Connection rest
    {
      get { return _rest; }
      set { _rest = value; }
    }
    /// <summary>
    /// false equals the default and is not written, so a reader cannot tell false from absent.
    /// </summary>
    [global::ProtoBuf.ProtoMemberAttribute(10, IsRequired = false, Name=@"is_registered", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(bool))]
    public bool is_registered
    {
      get { return _is_registered; }
      set { _is_registered = value; }
    }
    [global::ProtoBuf.ProtoMemberAttribute(11, IsRequired = false, Name=@"device_type", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
    [global::System.ComponentModel.DefaultValue(AvailableCloudConnectionResponse.DeviceType.UNKNOWN)]
    public AvailableCloudConnectionResponse.DeviceType device_type
    {
      get { return _device_type; }
      set { _device_type = value; }
    }
    /// <summary>
    /// A counter of 0 matches the DefaultValue and is omitted. Any other value is ZigZag-encoded,
    /// so 3 goes out as varint 6.
    /// </summary>
    [global::ProtoBuf.ProtoMemberAttribute(12, IsRequired = false, Name=@"response_counter", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int response_counter
    {
      get { return _response_counter; }
      set { _response_counter = value; }
    }
    /// <summary>
    /// The bytes are sent exactly as stored, with no length check at this point. Only the
    /// SessionGuid getter enforces the 16-byte size.
    /// </summary>
    [global::ProtoBuf.ProtoMemberAttribute(13, IsRequired = false, Name=@"session_guid", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public byte[] session_guid
    {
      get { return _session_guid; }
      set { _session_guid = value; }
    }
    /// <summary>
    /// Extensible.GetExtensionObject creates this storage lazily when createIfMissing is true.
    /// protobuf-net keeps unrecognised tags here so they are written back out when the object is
    /// serialized again.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    /// <summary>
    /// Because this is an explicit interface implementation, it is reachable only through an
    /// IExtensible reference, which is how protobuf-net calls it.
    /// </summary>
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

    [global::ProtoBuf.ProtoContractAttribute(Name=@"Connection")]
    public partial class Connection : global::ProtoBuf.IExtensible
    {
      /// <summary>
      /// NOT_REGISTERED serves as both initializer and DefaultValue, so a Connection whose state
      /// was never changed serializes to an empty nested message.
      /// </summary>
      private AvailableCloudConnectionResponse.Connection.State _state = AvailableCloudConnectionResponse.Connection.State.NOT_REGISTERED;
      [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, Name=@"state", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
      [global::System.ComponentModel.DefaultValue(AvailableCloudConnectionResponse.Connection.State.NOT_REGISTERED)]
      public AvailableCloudConnectionResponse.Connection.State state
      {
        get { return _state; }
        set { _state = value; }
      }
      private global::ProtoBuf.IExtension extensionObject;
      global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

      /// <summary>
      /// The wire numbers come from each Value, not from declaration order. Reordering members is
      /// harmless, but changing a Value alters what peers read.
      /// </summary>
      [global::ProtoBuf.ProtoContractAttribute(Name=@"State")]
      public enum State
      {
        [global::ProtoBuf.ProtoEnumAttribute(Name=@"NOT_REGISTERED", Value=1)]
        NOT_REGISTERED = 1,
        [global::ProtoBuf.ProtoEnumAttribute(Name=@"REGISTERING", Value=2)]
        REGISTERING = 2,
        [global::ProtoBuf.ProtoEnumAttribute(Name=@"CONNECTED", Value=3)]
        CONNECTED = 3,
        [global::ProtoBuf.ProtoEnumAttribute(Name=@"NOT_CONNECTED", Value=4)]
        NOT_CONNECTED = 4,
        [global::ProtoBuf.ProtoEnumAttribute(Name=@"INVALID_CERTIFICATE", Value=5)]
        INVALID_CERTIFICATE = 5
      }

    }

    /// <summary>
    /// DeviceType wire numbers are fixed by Value, from 1 to 5. UNKNOWN is the default and is
    /// omitted when sent.
    /// </summary>
    [global::ProtoBuf.ProtoContractAttribute(Name=@"DeviceType")]
    public enum DeviceType
    {
      [global::ProtoBuf.ProtoEnumAttribute(Name=@"UNKNOWN", Value=1)]
      UNKNOWN = 1,
      [global::ProtoBuf.ProtoEnumAttribute(Name=@"LEGACY", Value=2)]
      LEGACY = 2,
      [global::ProtoBuf.ProtoEnumAttribute(Name=@"HUB", Value=3)]
      HUB = 3,
      [global::ProtoBuf.ProtoEnumAttribute(Name=@"ECB", Value=4)]
      ECB = 4,
      [global::ProtoBuf.ProtoEnumAttribute(Name=@"MONITORING", Value=5)]
      MONITORING = 5
    }

  }

  [global::ProtoBuf.ProtoContractAttribute(Name=@"BluetoothDiscoveredDevice")]
  public partial class BluetoothDiscoveredDevice : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// _guid has neither an initializer nor a DefaultValue, so it stays null until it is set or
    /// read from tag 1.
    /// </summary>
    private byte[] _guid;
    private string _blocked_by = "";
    private bool _blocked;
    private string _name = "";
    private string _address = "";
    private long _address_as_long;

    /// <summary>
    /// Id is a computed Guid view and is not serialized. It throws if guid is null or not exactly
    /// 16 bytes, so guid must be filled before Id is read.
    /// </summary>
    public System.Guid Id { get { return new System.Guid( _guid ); } }
    /// <summary>
    /// Tag 1 is the only member marked IsRequired here. The optional members below fall back to
    /// their defaults when absent.
    /// </summary>
    [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name=@"guid", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public byte[] guid
    {
      get { return _guid; }
      set { _guid = value; }
    }
    /// <summary>
    /// blocked and blocked_by are independent members. Nothing in this class keeps them consistent
    /// with each other.
    /// </summary>
    [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name=@"blocked", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(bool))]
    public bool blocked
    {
      get { return _blocked; }
      set { _blocked = value; }
    }
    [global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = false, Name=@"blocked_by", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string blocked_by
    {
      get { return _blocked_by; }
      set { _blocked_by = value; }
    }
    [global::ProtoBuf.ProtoMemberAttribute(4, IsRequired = false, Name=@"name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string name
    {
      get { return _name; }
      set { _name = value; }
    }
    /// <summary>
    /// address and address_as_long are also set and sent independently. Neither is derived from the
    /// other here.
    /// </summary>
    [global::ProtoBuf.ProtoMemberAttribute(5, IsRequired = false, Name=@"address", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string address
    {
      get { return _address; }
      set { _address = value; }
    }
    /// <summary>
    /// This is a 64-bit ZigZag value: 5 is written as varint 10 and -1 as varint 1. 0 equals the
    /// DefaultValue and is omitted.
    /// </summary>
    [global::ProtoBuf.ProtoMemberAttribute(6, IsRequired = false, Name=@"address_as_long", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
    [global::System.ComponentModel.DefaultValue(default(long))]
    public long address_as_long
    {
      get { return _address_as_long; }
      set { _address_as_long = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [global::ProtoBuf.ProtoContractAttribute(Name=@"ConnectToG1BluetoothDeviceRequest")]
  public partial class ConnectToG1BluetoothDeviceRequest : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// This has the same guid-and-Id shape as BluetoothDiscoveredDevice, so a discovered device's
    /// guid bytes can be copied straight in. Id throws under the same null or length conditions.
    /// </summary>
    private byte[] _guid;

    public System.Guid Id { get { return new System.Guid( _guid ); } }
    [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name=@"guid", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public byte[] guid
    {
      get { return _guid; }
      set { _guid = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [global::ProtoBuf.ProtoContractAttribute(Name=@"ConnectToG1BluetoothModuleRequest")]
  public partial class ConnectToG1BluetoothModuleRequest : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// This message is identical on the wire to ConnectToG1BluetoothDeviceRequest, so only the
    /// message class chosen by the caller tells the two requests apart.
    /// </summary>
    private byte[] _guid;

    public System.Guid Id { get { return new System.Guid( _guid ); } }
    [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name=@"guid", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public byte[] guid
    {
      get { return _guid; }
      set { _guid = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [global::ProtoBuf.ProtoContractAttribute(Name=@"G1BluetoothDiscoveredDevice")]
  public partial class G1BluetoothDiscoveredDevice : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// This type has the same six tags and formats as BluetoothDiscoveredDevice, so bytes written
    /// by either type parse as the other. The device-list responses in this file carry
    /// BluetoothDiscoveredDevice elements, not this type.
    /// </summary>
    private byte[] _guid;
    private string _blocked_by = "";
    private bool _blocked;
    private string _name = "";
    private string _address = "";
    private long _address_as_long;

    /// <summary>
    /// Id has the same 16-byte requirement as BluetoothDiscoveredDevice.Id.
    /// </summary>
    public System.Guid Id { get { return new System.Guid( _guid ); } }
    [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name=@"guid", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public byte[] guid
    {
      get { return _guid; }
      set { _guid = value; }
    }
    [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name=@"blocked", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(bool))]
    public bool blocked
    {
      get { return _blocked; }
      set { _blocked = value; }
    }
    [global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = false, Name=@"blocked_by", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string blocked_by
    {
      get { return _blocked_by; }
      set { _blocked_by = value; }
    }
    [global::ProtoBuf.ProtoMemberAttribute(4, IsRequired = false, Name=@"name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string name
    {
      get { return _name; }
      set { _name = value; }
    }
    [global::ProtoBuf.ProtoMemberAttribute(5, IsRequired = false, Name=@"address", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string address
    {
      get { return _address; }
      set { _address = value; }
    }
    [global::ProtoBuf.ProtoMemberAttribute(6, IsRequired = false, Name=@"address_as_long", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
    [global::System.ComponentModel.DefaultValue(default(long))]
    public long address_as_long
    {
      get { return _address_as_long; }
      set { _address_as_long = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [global::ProtoBuf.ProtoContractAttribute(Name=@"AvailableM1BluetoothModuleRequest")]
  public partial class AvailableM1BluetoothModuleRequest : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// This request has no members, so an instance serializes to zero bytes unless extension data
    /// was captured. The message class alone carries the request.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [global::ProtoBuf.ProtoContractAttribute(Name=@"AvailableM1BluetoothModuleResponse")]
  public partial class AvailableM1BluetoothModuleResponse : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// The list is created once and is readonly, and the property has no setter. Callers fill it
    /// with Add, and deserialization appends parsed entries to this same instance through the
    /// getter.
    /// </summary>
    private readonly global::System.Collections.Generic.List<BluetoothDiscoveredDevice> _devices = new global::System.Collections.Generic.List<BluetoothDiscoveredDevice>();
    /// <summary>
    /// Tag 1 is repeated once per device, each written as a length-prefixed nested message. An
    /// empty list writes nothing and reads back as an empty list, never null.
    /// </summary>
    [global::ProtoBuf.ProtoMemberAttribute(1, Name=@"devices", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<BluetoothDiscoveredDevice> devices
    {
      get { return _devices; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [global::ProtoBuf.ProtoContractAttribute(Name=@"AvailableM1BluetoothDevicesRequest")]
  public partial class AvailableM1BluetoothDevicesRequest : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// An empty service equals the default and is not sent, so an empty value and an absent one
    /// look the same to the reader.
    /// </summary>
    private string _service = "";
    [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, Name=@"service", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string service
    {
      get { return _service; }
      set { _service = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [global::ProtoBuf.ProtoContractAttribute(Name=@"AvailableM1BluetoothDevicesResponse")]
  public partial class AvailableM1BluetoothDevicesResponse : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// This response uses the same readonly, repeated tag-1 layout as
    /// AvailableM1BluetoothModuleResponse.
    /// </summary>
    private readonly global::System.Collections.Generic.List<BluetoothDiscoveredDevice> _devices = new global::System.Collections.Generic.List<BluetoothDiscoveredDevice>();
    [global::ProtoBuf.ProtoMemberAttribute(1, Name=@"devices", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<BluetoothDiscoveredDevice> devices
    {
      get { return _devices; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [global::ProtoBuf.ProtoContractAttribute(Name=@"AvailableM1BluetoothFirmwareDevicesRequest")]
  public partial class AvailableM1BluetoothFirmwareDevicesRequest : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// This request has no members and serializes to an empty payload.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [global::ProtoBuf.ProtoContractAttribute(Name=@"AvailableM1BluetoothFirmwareDevicesResponse")]
  public partial class AvailableM1BluetoothFirmwareDevicesResponse : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// This response has the same repeated-device layout and append-on-read behaviour as the other
    /// Bluetooth responses.
    /// </summary>
    private readonly global::System.Collections.Generic.List<BluetoothDiscoveredDevice> _devices = new global::System.Collections.Generic.List<BluetoothDiscoveredDevice>();
    [global::ProtoBuf.ProtoMemberAttribute(1, Name=@"devices", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<BluetoothDiscoveredDevice> devices
    {
      get { return _devices; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [global::ProtoBuf.ProtoContractAttribute(Name=@"AvailableG1BluetoothModuleRequest")]
  public partial class AvailableG1BluetoothModuleRequest : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// This request has no members, like its M1 counterpart.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [global::ProtoBuf.ProtoContractAttribute(Name=@"AvailableG1BluetoothModuleResponse")]
  public partial class AvailableG1BluetoothModuleResponse : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// This response has the same layout as the M1 module response, and it also uses
    /// BluetoothDiscoveredDevice elements.
    /// </summary>
    private readonly global::System.Collections.Generic.List<BluetoothDiscoveredDevice> _devices = new global::System.Collections.Generic.List<BluetoothDiscoveredDevice>();
    [global::ProtoBuf.ProtoMemberAttribute(1, Name=@"devices", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<BluetoothDiscoveredDevice> devices
    {
      get { return _devices; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [global::ProtoBuf.ProtoContractAttribute(Name=@"AvailableG1BluetoothDevicesRequest")]
  public partial class AvailableG1BluetoothDevicesRequest : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// As in the M1 request, an empty service is omitted on the wire.
    /// </summary>
    private string _service = "";
    [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, Name=@"service", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string service
    {
      get { return _service; }
      set { _service = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [global::ProtoBuf.ProtoContractAttribute(Name=@"AvailableG1BluetoothDevicesResponse")]
  public partial class AvailableG1BluetoothDevicesResponse : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// This response uses a repeated tag 1 of BluetoothDiscoveredDevice elements that are filled
    /// through the getter.
    /// </summary>
    private readonly global::System.Collections.Generic.List<BluetoothDiscoveredDevice> _devices = new global::System.Collections.Generic.List<BluetoothDiscoveredDevice>();
    [global::ProtoBuf.ProtoMemberAttribute(1, Name=@"devices", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<BluetoothDiscoveredDevice> devices
    {
      get { return _devices; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [global::ProtoBuf.ProtoContractAttribute(Name=@"AvailableG1BluetoothFirmwareDevicesRequest")]
  public partial class AvailableG1BluetoothFirmwareDevicesRequest : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// This request has no members and serializes to an empty payload.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [global::ProtoBuf.ProtoContractAttribute(Name=@"AvailableG1BluetoothFirmwareDevicesResponse")]
  public partial class AvailableG1BluetoothFirmwareDevicesResponse : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// This response has the same readonly list layout as the other firmware-device response.
    /// </summary>
    private readonly global::System.Collections.Generic.List<BluetoothDiscoveredDevice> _devices = new global::System.Collections.Generic.List<BluetoothDiscoveredDevice>();
    [global::ProtoBuf.ProtoMemberAttribute(1, Name=@"devices", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<BluetoothDiscoveredDevice> devices
    {
      get { return _devices; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [global::ProtoBuf.ProtoContractAttribute(Name=@"AvailableG1TagWriterRequest")]
  public partial class AvailableG1TagWriterRequest : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// This request has no members, and only the class identifies the request.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [global::ProtoBuf.ProtoContractAttribute(Name=@"AvailableG1TagWriterResponse")]
  public partial class AvailableG1TagWriterResponse : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Unlike the Bluetooth responses, the elements use the nested G1TagWriterDevice type, which
    /// has a tag type instead of name and address members.
    /// </summary>
    private readonly global::System.Collections.Generic.List<AvailableG1TagWriterResponse.G1TagWriterDevice> _devices = new global::System.Collections.Generic.List<AvailableG1TagWriterResponse.G1TagWriterDevice>();
    [global::ProtoBuf.ProtoMemberAttribute(1, Name=@"devices", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<AvailableG1TagWriterResponse.G1TagWriterDevice> devices
    {
      get { return _devices; }
    }

    /// <summary>
    /// Both the response and its nested device type carry their own extension object, so unknown
    /// tags are kept at each level.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

    [global::ProtoBuf.ProtoContractAttribute(Name=@"G1TagWriterDevice")]
    public partial class G1TagWriterDevice : global::ProtoBuf.IExtensible
    {
      /// <summary>
      /// _guid stays null until it is set or read from tag 1. Unlike the Bluetooth device types,
      /// there is no Guid property over these bytes.
      /// </summary>
      private byte[] _guid;
      private string _blocked_by = "";
      private bool _blocked;
      /// <summary>
      /// TagType starts at 1, so the initializer sets NONE rather than leaving the field at the
      /// unnamed value 0.
      /// </summary>
      private AvailableG1TagWriterResponse.G1TagWriterDevice.TagType _tagType = AvailableG1TagWriterResponse.G1TagWriterDevice.TagType.NONE;
      [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name=@"guid", DataFormat = global::ProtoBuf.DataFormat.Default)]
      public byte[] guid
      {
        get { return _guid; }
        set { _guid = value; }
      }
      [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name=@"blocked", DataFormat = global::ProtoBuf.DataFormat.Default)]
      [global::System.ComponentModel.DefaultValue(default(bool))]
      public bool blocked
      {
        get { return _blocked; }
        set { _blocked = value; }
      }
      [global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = false, Name=@"blocked_by", DataFormat = global::ProtoBuf.DataFormat.Default)]
      [global::System.ComponentModel.DefaultValue("")]
      public string blocked_by
      {
        get { return _blocked_by; }
        set { _blocked_by = value; }
      }
      /// <summary>
      /// NONE matches the DefaultValue and is not written, so a reader sees NONE whether the writer
      /// left it unset or omitted it.
      /// </summary>
      [global::ProtoBuf.ProtoMemberAttribute(4, IsRequired = false, Name=@"tagType", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
      [global::System.ComponentModel.DefaultValue(AvailableG1TagWriterResponse.G1TagWriterDevice.TagType.NONE)]
      public AvailableG1TagWriterResponse.G1TagWriterDevice.TagType tagType
      {
        get { return _tagType; }
        set { _tagType = value; }
      }
      private global::ProtoBuf.IExtension extensionObject;
      global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

      /// <summary>
      /// NONE and UNKNOWN are separate wire values, 1 and 2. Only NONE is the default and therefore
      /// dropped from the wire.
      /// </summary>
      [global::ProtoBuf.ProtoContractAttribute(Name=@"TagType")]
      public enum TagType
      {
        [global::ProtoBuf.ProtoEnumAttribute(Name=@"NONE", Value=1)]
        NONE = 1,
        [global::ProtoBuf.ProtoEnumAttribute(Name=@"UNKNOWN", Value=2)]
        UNKNOWN = 2,
        [global::ProtoBuf.ProtoEnumAttribute(Name=@"G1", Value=3)]
        G1 = 3,
        [global::ProtoBuf.ProtoEnumAttribute(Name=@"ASSET", Value=4)]
        ASSET = 4
      }

    }

  }

  [global::ProtoBuf.ProtoContractAttribute(Name=@"AvailableSLSTagWriterRequest")]
  public partial class AvailableSLSTagWriterRequest : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// This request has no members, and like the other bare requests it serializes to an empty
    /// payload.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}

#pragma warning restore CS1591, CS0612, CS3021, IDE1006
