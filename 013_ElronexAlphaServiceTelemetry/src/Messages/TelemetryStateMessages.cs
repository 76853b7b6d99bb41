/*
 * Defines protobuf-net message contracts for telemetry state: ICM and Altair notifications,
 * evacuation and ParCheck timestamp histories, ICM events, cylinder pressure with its history,
 * virtual cylinders, Altair devices with their sensors, and node user and device info. Each class
 * holds private fields behind get/set properties tagged with ProtoMember field numbers, and
 * protobuf-net reads and writes them by those tags; apart from the Guid properties there is no
 * logic. Messages nest: a virtual cylinder holds a cylinder, which holds a history; an Altair
 * device holds lists of sensors and notifications; and an Altair notification carries one sensor.
 * Each class implements IExtensible, so fields with tags it doesn't declare are kept and written
 * back out. The Guid properties turn the raw guid byte arrays into System.Guid each time they are
 * read and are never serialized.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using ProtoBuf.Meta;
using System.ComponentModel;
using Elronex.AlphaService.Telemetry.Messages;
using Elronex.AlphaService.Telemetry;
using Elronex.Device.AlphaBase.Messages;

namespace Elronex.AlphaService.Telemetry.Messages
{
  /// <summary>
  /// protobuf-net changes:
  /// * remove method from enum.
  /// </summary>

  [ProtoContract(Name = @"TelemetryStateIcmNotification")]
  public class TelemetryStateIcmNotification : IExtensible
  {
    /// <summary>
    /// Raw identifier bytes; the Guid property below converts them and needs exactly 16 of them.
    /// IsRequired on tag 1 makes protobuf-net write this member without the default-value check
    /// that the optional members get.
    /// </summary>
    private byte[] _guid;
    /// <summary>
    /// The initializer matches DefaultValue(WARNING) on severity. The writer skips WARNING, and
    /// protobuf-net leaves absent fields untouched, so a reader that finds no tag 2 still sees
    /// WARNING. Change both together, or an omitted severity will read back as a different value
    /// than was written.
    /// </summary>
    private TelemetryNotificationSeverity _severity = TelemetryNotificationSeverity.WARNING;
    private long _created_at;
    private long _confirmed_at;
    private TelemetryNotificationConfirmer _confirmed_by;
    private TelemetryStateIcmNotificationType _notification_type;
    private TelemetryStateIcmVirtual _virtual_icm;
    private TelemetryStateIcmAlphaScout _alpha_scout;
    private TelemetryStateTeam _team;

    public TelemetryStateIcmNotification()
    {
    }

    /// <summary>
    /// Tag numbers, not property names, identify members on the wire, and the gaps (1-5, 10, 20-22)
    /// show they are fixed. Renumbering a member would make data written elsewhere land in the
    /// wrong property or in the extension object.
    /// </summary>
    [ProtoMember(1, IsRequired = true, Name = @"guid", DataFormat = DataFormat.Default)]
    public byte[] guid
    {
      get { return _guid; }
      set { _guid = value; }
    }

    /// <summary>
    /// TwosComplement writes the enum's integer value as a plain varint. Small non-negative values
    /// take one byte; a negative value would take ten.
    /// </summary>
    [ProtoMember(2, IsRequired = false, Name = @"severity", DataFormat = DataFormat.TwosComplement), DefaultValue(TelemetryNotificationSeverity.WARNING)]
    public TelemetryNotificationSeverity severity
    {
      get { return _severity; }
      set { _severity = value; }
    }

    /// <summary>
    /// ZigZag maps signed values to unsigned before the varint: 0→0, -1→1, 1→2, -2→3. Small
    /// negative values therefore stay as short as small positive ones. A value of 0 equals the
    /// DefaultValue and is not written at all.
    /// </summary>
    [ProtoMember(3, IsRequired = false, Name = @"created_at", DataFormat = DataFormat.ZigZag), DefaultValue(default(long))]
    public long created_at
    {
      get { return _created_at; }
      set { _created_at = value; }
    }

    /// <summary>
    /// A zero confirmed_at is left out of the stream and reads back as zero, so a reader can't tell
    /// zero from absent.
    /// </summary>
    [ProtoMember(4, IsRequired = false, Name = @"confirmed_at", DataFormat = DataFormat.ZigZag), DefaultValue(default(long))]
    public long confirmed_at
    {
      get { return _confirmed_at; }
      set { _confirmed_at = value; }
    }

    /// <summary>
    /// A null nested message is not written. A reader that sees no tag 5 leaves confirmed_by null,
    /// so callers must check it before use.
    /// </summary>
    [ProtoMember(5, IsRequired = false, Name = @"confirmed_by", DataFormat = DataFormat.Default), DefaultValue(null)]
    public TelemetryNotificationConfirmer confirmed_by
    {
      get { return _confirmed_by; }
      set { _confirmed_by = value; }
    }

    /// <summary>
    /// Unlike _severity, _notification_type has no initializer, so a new instance holds the enum's
    /// zero value. The writer skips this member only when it equals LOW_BATTERY_ALARM.
    /// </summary>
    [ProtoMember(10, IsRequired = false, Name = @"notification_type", DataFormat = DataFormat.TwosComplement), DefaultValue(TelemetryStateIcmNotificationType.LOW_BATTERY_ALARM)]
    public TelemetryStateIcmNotificationType notification_type
    {
      get { return _notification_type; }
      set { _notification_type = value; }
    }

    /// <summary>
    /// Tags 20, 21 and 22 are nested messages. Each is written only when non-null and stays null
    /// when its tag is absent on read.
    /// </summary>
    [ProtoMember(20, IsRequired = false, Name = @"virtual_icm", DataFormat = DataFormat.Default), DefaultValue(null)]
    public TelemetryStateIcmVirtual virtual_icm
    {
      get { return _virtual_icm; }
      set { _virtual_icm = value; }
    }

    [ProtoMember(21, IsRequired = false, Name = @"alpha_scout", DataFormat = DataFormat.Default), DefaultValue(null)]
    public TelemetryStateIcmAlphaScout alpha_scout
    {
      get { return _alpha_scout; }
      set { _alpha_scout = value; }
    }

    [ProtoMember(22, IsRequired = false, Name = @"team", DataFormat = DataFormat.Default), DefaultValue(null)]
    public TelemetryStateTeam team
    {
      get { return _team; }
      set { _team = value; }
    }

    /// <summary>
    /// Holds fields from the stream whose tags this class doesn't declare, and protobuf-net writes
    /// them back on serialize, so they survive a pass through this code.
    /// Extensible.GetExtensionObject creates the object on first request only when createIfMissing
    /// is true.
    /// </summary>
    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

    /// <summary>
    /// Computed from guid on every read. It has no ProtoMember attribute, so it never reaches the
    /// wire. new Guid(byte[]) throws ArgumentNullException when guid is null and ArgumentException
    /// unless it is exactly 16 bytes. The first 4 bytes, then the next 2, then the next 2 are read
    /// little-endian.
    /// </summary>
    public Guid Guid
    {
      get
      {
        return new Guid(guid);
      }
    }
  }
}

namespace Elronex.AlphaService.Telemetry.Messages
{
  /// <summary>
  /// Four ZigZag timestamps, each zero by default. A zero value is left off the wire and reads back
  /// as zero, so zero is the only sign that a stage has no time.
  /// </summary>
  [ProtoContract(Name = @"TelemetryStateIcmEvacuationHistory")]
  public class TelemetryStateIcmEvacuationHistory : IExtensible
  {
    private long _requested_at;
    private long _received_at;
    private long _confirmed_at;
    private long _reset_at;

    [ProtoMember(1, IsRequired = false, Name = @"requested_at", DataFormat = DataFormat.ZigZag), DefaultValue(default(long))]
    public long requested_at
    {
      get { return _requested_at; }
      set { _requested_at = value; }
    }

    [ProtoMember(2, IsRequired = false, Name = @"received_at", DataFormat = DataFormat.ZigZag), DefaultValue(default(long))]
    public long received_at
    {
      get { return _received_at; }
      set { _received_at = value; }
    }

    [ProtoMember(3, IsRequired = false, Name = @"confirmed_at", DataFormat = DataFormat.ZigZag), DefaultValue(default(long))]
    public long confirmed_at
    {
      get { return _confirmed_at; }
      set { _confirmed_at = value; }
    }

    [ProtoMember(4, IsRequired = false, Name = @"reset_at", DataFormat = DataFormat.ZigZag), DefaultValue(default(long))]
    public long reset_at
    {
      get { return _reset_at; }
      set { _reset_at = value; }
    }

    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}

namespace Elronex.AlphaService.Telemetry.Messages
{
  /// <summary>
  /// Same pattern as the evacuation history: tags 1-3 carry requested_at, received_at and
  /// confirmed_at, while tags 4 and 5 hold cleared_at and no_response_at instead of reset_at.
  /// </summary>
  [ProtoContract(Name = @"TelemetryStateIcmParCheckHistory")]
  public class TelemetryStateIcmParCheckHistory : IExtensible
  {
    private long _requested_at;
    private long _received_at;
    private long _confirmed_at;
    private long _cleared_at;
    private long _no_response_at;

    [ProtoMember(1, IsRequired = false, Name = @"requested_at", DataFormat = DataFormat.ZigZag), DefaultValue(default(long))]
    public long requested_at
    {
      get { return _requested_at; }
      set { _requested_at = value; }
    }

    [ProtoMember(2, IsRequired = false, Name = @"received_at", DataFormat = DataFormat.ZigZag), DefaultValue(default(long))]
    public long received_at
    {
      get { return _received_at; }
      set { _received_at = value; }
    }

    [ProtoMember(3, IsRequired = false, Name = @"confirmed_at", DataFormat = DataFormat.ZigZag), DefaultValue(default(long))]
    public long confirmed_at
    {
      get { return _confirmed_at; }
      set { _confirmed_at = value; }
    }

    [ProtoMember(4, IsRequired = false, Name = @"cleared_at", DataFormat = DataFormat.ZigZag), DefaultValue(default(long))]
    public long cleared_at
    {
      get { return _cleared_at; }
      set { _cleared_at = value; }
    }

    [ProtoMember(5, IsRequired = false, Name = @"no_response_at", DataFormat = DataFormat.ZigZag), DefaultValue(default(long))]
    public long no_response_at
    {
      get { return _no_response_at; }
      set { _no_response_at = value; }
    }

    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// protobuf-net changes:
  /// * remove method from enum.
  /// </summary>

  [ProtoContract(Name = @"TelemetryStateIcmEvent")]
  public class TelemetryStateIcmEvent : IExtensible
  {
    /// <summary>
    /// An event is just a type plus a ZigZag time. Both are optional, so an event with no fields
    /// set serializes to an empty message.
    /// </summary>
    private TelemetryStateIcmEventType _event_type;
    private long _event_time;

    /// <summary>
    /// The writer omits event_type when it equals WITHDRAWAL_ALARM. With no field initializer, an
    /// absent tag 1 leaves the field at the enum's zero value.
    /// </summary>
    [ProtoMember(1, IsRequired = false, Name = @"event_type", DataFormat = DataFormat.TwosComplement), DefaultValue(TelemetryStateIcmEventType.WITHDRAWAL_ALARM)]
    public TelemetryStateIcmEventType event_type
    {
      get { return _event_type; }
      set { _event_type = value; }
    }

    [ProtoMember(2, IsRequired = false, Name = @"event_time", DataFormat = DataFormat.ZigZag), DefaultValue(default(long))]
    public long event_time
    {
      get { return _event_time; }
      set { _event_time = value; }
    }

    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}

namespace Elronex.AlphaService.Telemetry.Messages
{
  /// <summary>
  /// Eight pressure readings in psi, all doubles defaulting to 0. Zero is not written, so an
  /// unrecorded reading and one recorded at exactly 0 psi look the same to a reader.
  /// </summary>
  [ProtoContract(Name = @"TelemetryStateCylinderHistory")]
  public class TelemetryStateCylinderHistory : IExtensible
  {
    private double _started_psi;
    private double _start_breathing_recognized_psi;
    private double _incident_started_psi;
    private double _on_way_home_started_psi;
    private double _finished_psi;
    private double _location_reached_psi;
    private double _withdrawal_psi;
    private double _withdrawal_ack_psi;

    [ProtoMember(1, IsRequired = false, Name = @"started_psi", DataFormat = DataFormat.TwosComplement), DefaultValue(default(double))]
    public double started_psi
    {
      get { return _started_psi; }
      set { _started_psi = value; }
    }

    [ProtoMember(2, IsRequired = false, Name = @"start_breathing_recognized_psi", DataFormat = DataFormat.TwosComplement), DefaultValue(default(double))]
    public double start_breathing_recognized_psi
    {
      get { return _start_breathing_recognized_psi; }
      set { _start_breathing_recognized_psi = value; }
    }

    [ProtoMember(3, IsRequired = false, Name = @"incident_started_psi", DataFormat = DataFormat.TwosComplement), DefaultValue(default(double))]
    public double incident_started_psi
    {
      get { return _incident_started_psi; }
      set { _incident_started_psi = value; }
    }

    [ProtoMember(4, IsRequired = false, Name = @"on_way_home_started_psi", DataFormat = DataFormat.TwosComplement), DefaultValue(default(double))]
    public double on_way_home_started_psi
    {
      get { return _on_way_home_started_psi; }
      set { _on_way_home_started_psi = value; }
    }

    [ProtoMember(5, IsRequired = false, Name = @"finished_psi", DataFormat = DataFormat.TwosComplement), DefaultValue(default(double))]
    public double finished_psi
    {
      get { return _finished_psi; }
      set { _finished_psi = value; }
    }

    [ProtoMember(6, IsRequired = false, Name = @"location_reached_psi", DataFormat = DataFormat.TwosComplement), DefaultValue(default(double))]
    public double location_reached_psi
    {
      get { return _location_reached_psi; }
      set { _location_reached_psi = value; }
    }

    [ProtoMember(7, IsRequired = false, Name = @"withdrawal_psi", DataFormat = DataFormat.TwosComplement), DefaultValue(default(double))]
    public double withdrawal_psi
    {
      get { return _withdrawal_psi; }
      set { _withdrawal_psi = value; }
    }

    [ProtoMember(8, IsRequired = false, Name = @"withdrawal_ack_psi", DataFormat = DataFormat.TwosComplement), DefaultValue(default(double))]
    public double withdrawal_ack_psi
    {
      get { return _withdrawal_ack_psi; }
      set { _withdrawal_ack_psi = value; }
    }

    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// Current pressure state of one cylinder, plus its history as a nested message. Every member is
  /// optional, so any pressure left at 0 is absent from the stream.
  /// </summary>
  [ProtoContract(Name = @"TelemetryStateCylinder")]
  public class TelemetryStateCylinder : IExtensible
  {
    private double _start_pressure_psi;
    private double _max_pressure_psi;
    private double _current_pressure_psi;
    private double _alarm_pressure_psi;
    private double _delta_pressure_psi;
    /// <summary>
    /// A bare uint, not an enum, so the serializer accepts any value here. As a varint, 0 is
    /// skipped, 100 takes one byte and 300 takes two.
    /// </summary>
    private uint _cylinder_pressure_type;
    private TelemetryStateCylinderHistory _history;

    [ProtoMember(1, IsRequired = false, Name = @"start_pressure_psi", DataFormat = DataFormat.TwosComplement), DefaultValue(default(double))]
    public double start_pressure_psi
    {
      get { return _start_pressure_psi; }
      set { _start_pressure_psi = value; }
    }

    [ProtoMember(2, IsRequired = false, Name = @"max_pressure_psi", DataFormat = DataFormat.TwosComplement), DefaultValue(default(double))]
    public double max_pressure_psi
    {
      get { return _max_pressure_psi; }
      set { _max_pressure_psi = value; }
    }

    [ProtoMember(3, IsRequired = false, Name = @"current_pressure_psi", DataFormat = DataFormat.TwosComplement), DefaultValue(default(double))]
    public double current_pressure_psi
    {
      get { return _current_pressure_psi; }
      set { _current_pressure_psi = value; }
    }

    [ProtoMember(4, IsRequired = false, Name = @"alarm_pressure_psi", DataFormat = DataFormat.TwosComplement), DefaultValue(default(double))]
    public double alarm_pressure_psi
    {
      get { return _alarm_pressure_psi; }
      set { _alarm_pressure_psi = value; }
    }

    [ProtoMember(5, IsRequired = false, Name = @"delta_pressure_psi", DataFormat = DataFormat.TwosComplement), DefaultValue(default(double))]
    public double delta_pressure_psi
    {
      get { return _delta_pressure_psi; }
      set { _delta_pressure_psi = value; }
    }

    [ProtoMember(6, IsRequired = false, Name = @"cylinder_pressure_type", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
    public uint cylinder_pressure_type
    {
      get { return _cylinder_pressure_type; }
      set { _cylinder_pressure_type = value; }
    }


    /// <summary>
    /// The history is written as a nested message under tag 7 only when non-null. An absent tag
    /// leaves history null.
    /// </summary>
    [ProtoMember(7, IsRequired = false, Name = @"history", DataFormat = DataFormat.Default), DefaultValue(null)]
    public TelemetryStateCylinderHistory history
    {
      get { return _history; }
      set { _history = value; }
    }

    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}


namespace Elronex.AlphaService.Telemetry.Messages
{
  [ProtoContract(Name = @"TelemetryStateVirtualCylinder")]
  public class TelemetryStateVirtualCylinder : IExtensible
  {
    /// <summary>
    /// cylinder is required, but guid and name are optional. There is no Guid property here, so
    /// callers convert guid themselves and face the same 16-byte rule as new Guid(byte[]).
    /// </summary>
    private TelemetryStateCylinder _cylinder;
    private byte[] _guid;
    /// <summary>
    /// The "" initializer matches DefaultValue(""), so an empty name is not written and a missing
    /// name reads back as "" rather than null.
    /// </summary>
    private string _name = "";

    [ProtoMember(1, IsRequired = true, Name = @"cylinder", DataFormat = DataFormat.Default)]
    public TelemetryStateCylinder cylinder
    {
      get { return _cylinder; }
      set { _cylinder = value; }
    }

    [ProtoMember(2, IsRequired = false, Name = @"guid", DataFormat = DataFormat.Default), DefaultValue(null)]
    public byte[] guid
    {
      get { return _guid; }
      set { _guid = value; }
    }

    [ProtoMember(3, IsRequired = false, Name = @"name", DataFormat = DataFormat.Default), DefaultValue("")]
    public string name
    {
      get { return _name; }
      set { _name = value; }
    }

    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}

namespace Elronex.AlphaService.Telemetry.Messages
{
  /// <summary>
  /// protobuf-net changes:
  /// * remove method from enum.
  /// </summary>

  [ProtoContract(Name=@"TelemetryStateAltair")]
  public class TelemetryStateAltair : IExtensible
  {
    /// <summary>
    /// serial_id is a signed int written as a plain varint, so a negative id would take ten bytes
    /// on the wire.
    /// </summary>
    private int _serial_id;
    private bool _is_connected;
    /// <summary>
    /// No initializer, so a new instance holds the enum's zero value. The writer omits
    /// device_status only when it equals ALTAIR_STATE_CONFIGURATION_MISSING.
    /// </summary>
    private TelemetryStateAltairStatus _device_status;
    /// <summary>
    /// This device-level alarm_status is a plain int, while the sensor's member of the same name is
    /// the TelemetryStateAltairSensorAlarm enum.
    /// </summary>
    private int _alarm_status;
    /// <summary>
    /// Both lists are created with the object and have no setters, so protobuf-net fills them by
    /// adding items to the existing list. Deserializing into an instance that already holds items
    /// appends to them rather than replacing them.
    /// </summary>
    private readonly List<TelemetryStateAltairSensor> _sensors = new List<TelemetryStateAltairSensor>();
    private readonly List<TelemetryStateAltairNotification> _notifications = new List<TelemetryStateAltairNotification>();

    [ProtoMember(1, IsRequired = false, Name = @"serial_id", DataFormat = DataFormat.TwosComplement), DefaultValue(default(int))]
    public int serial_id
    {
      get { return _serial_id; }
      set { _serial_id = value; }
    }

    [ProtoMember(2, IsRequired = false, Name = @"is_connected", DataFormat = DataFormat.Default), DefaultValue(default(bool))]
    public bool is_connected
    {
      get { return _is_connected; }
      set { _is_connected = value; }
    }

    [ProtoMember(3, IsRequired = false, Name = @"device_status", DataFormat = DataFormat.TwosComplement), DefaultValue(TelemetryStateAltairStatus.ALTAIR_STATE_CONFIGURATION_MISSING)]
    public TelemetryStateAltairStatus device_status
    {
      get { return _device_status; }
      set { _device_status = value; }
    }

    [ProtoMember(4, IsRequired = false, Name = @"alarm_status", DataFormat = DataFormat.TwosComplement), DefaultValue(default(int))]
    public int alarm_status
    {
      get { return _alarm_status; }
      set { _alarm_status = value; }
    }

    /// <summary>
    /// A repeated member: each sensor is written as its own tag-5 entry in list order, and an empty
    /// list writes nothing.
    /// </summary>
    [ProtoMember(5, Name = @"sensors", DataFormat = DataFormat.Default)]
    public List<TelemetryStateAltairSensor> sensors
    {
      get { return _sensors; }
    }

    /// <summary>
    /// Notifications go under tag 6 the same way, one entry per item; an empty list writes nothing.
    /// </summary>
    [ProtoMember(6, Name = @"notifications", DataFormat = DataFormat.Default)]
    public List<TelemetryStateAltairNotification> notifications
    {
      get { return _notifications; }
    }

    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  
    /// <summary>
    /// Nested inside TelemetryStateAltair and referred to from TelemetryStateAltairNotification by
    /// its qualified name, so moving it changes that reference as well.
    /// </summary>
    [ProtoContract(Name=@"TelemetryStateAltairSensor")]
    public class TelemetryStateAltairSensor : IExtensible
    {
      /// <summary>
      /// gas_type and raw_value are plain ints; this class gives them no unit, scaling or range
      /// check.
      /// </summary>
      private int _gas_type;
      private int _raw_value;
      private TelemetryStateAltairSensorAlarm _alarm_status;

      [ProtoMember(1, IsRequired = false, Name=@"gas_type", DataFormat = DataFormat.TwosComplement), DefaultValue(default(int))]
      public int gas_type
      {
        get { return _gas_type; }
        set { _gas_type = value; }
      }

      [ProtoMember(2, IsRequired = false, Name=@"raw_value", DataFormat = DataFormat.TwosComplement), DefaultValue(default(int))]
      public int raw_value
      {
        get { return _raw_value; }
        set { _raw_value = value; }
      }

      /// <summary>
      /// Skipped on write when it equals ALTAIR_ALARM_NONE; with no initializer, an absent tag
      /// leaves the enum's zero value.
      /// </summary>
      [ProtoMember(3, IsRequired = false, Name=@"alarm_status", DataFormat = DataFormat.TwosComplement), DefaultValue(TelemetryStateAltairSensorAlarm.ALTAIR_ALARM_NONE)]
      public TelemetryStateAltairSensorAlarm alarm_status
      {
        get { return _alarm_status; }
        set { _alarm_status = value; }
      }

      private IExtension extensionObject;
      IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
  }
}
namespace Elronex.AlphaService.Telemetry.Messages
{
  /// <summary>
  /// Mirrors TelemetryStateIcmNotification: tags 1-5 and 10 hold the same kinds of members, and
  /// tags 21-22 are alpha_scout and team. Tag 20 is unused here, and tag 23 carries the sensor.
  /// </summary>
  [ProtoContract(Name = @"TelemetryStateAltairNotification")]
  public class TelemetryStateAltairNotification : IExtensible
  {
    private byte[] _guid;
    /// <summary>
    /// Same pairing as in the ICM notification: initializer and DefaultValue are both WARNING, so
    /// an omitted severity reads back as WARNING.
    /// </summary>
    private TelemetryNotificationSeverity _severity = TelemetryNotificationSeverity.WARNING;
    private long _created_at;
    private long _confirmed_at;
    private TelemetryNotificationConfirmer _confirmed_by;
    private TelemetryStateAltairNotificationType _notification_type;
    private TelemetryStateIcmAlphaScout _alpha_scout;
    private TelemetryStateTeam _team;
    /// <summary>
    /// Serialized as a nested copy of the sensor's fields, without reference tracking. After a
    /// round trip it is a separate object from any entry in TelemetryStateAltair.sensors.
    /// </summary>
    private TelemetryStateAltair.TelemetryStateAltairSensor _sensor;

    public TelemetryStateAltairNotification()
    {
    }

    [ProtoMember(1, IsRequired = true, Name = @"guid", DataFormat = DataFormat.Default)]
    public byte[] guid
    {
      get { return _guid; }
      set { _guid = value; }
    }

    [ProtoMember(2, IsRequired = false, Name = @"severity", DataFormat = DataFormat.TwosComplement), DefaultValue(TelemetryNotificationSeverity.WARNING)]
    public TelemetryNotificationSeverity severity
    {
      get { return _severity; }
      set { _severity = value; }
    }

    [ProtoMember(3, IsRequired = false, Name = @"created_at", DataFormat = DataFormat.ZigZag), DefaultValue(default(long))]
    public long created_at
    {
      get { return _created_at; }
      set { _created_at = value; }
    }

    [ProtoMember(4, IsRequired = false, Name = @"confirmed_at", DataFormat = DataFormat.ZigZag), DefaultValue(default(long))]
    public long confirmed_at
    {
      get { return _confirmed_at; }
      set { _confirmed_at = value; }
    }

    [ProtoMember(5, IsRequired = false, Name = @"confirmed_by", DataFormat = DataFormat.Default), DefaultValue(null)]
    public TelemetryNotificationConfirmer confirmed_by
    {
      get { return _confirmed_by; }
      set { _confirmed_by = value; }
    }

    /// <summary>
    /// The writer omits this member only when it equals ALTAIR_NOTIFICATION_BATTERY_LOW; a new
    /// instance starts at the enum's zero value.
    /// </summary>
    [ProtoMember(10, IsRequired = false, Name = @"notification_type", DataFormat = DataFormat.TwosComplement), DefaultValue(TelemetryStateAltairNotificationType.ALTAIR_NOTIFICATION_BATTERY_LOW)]
    public TelemetryStateAltairNotificationType notification_type
    {
      get { return _notification_type; }
      set { _notification_type = value; }
    }

    [ProtoMember(21, IsRequired = false, Name = @"alpha_scout", DataFormat = DataFormat.Default), DefaultValue(null)]
    public TelemetryStateIcmAlphaScout alpha_scout
    {
      get { return _alpha_scout; }
      set { _alpha_scout = value; }
    }

    [ProtoMember(22, IsRequired = false, Name = @"team", DataFormat = DataFormat.Default), DefaultValue(null)]
    public TelemetryStateTeam team
    {
      get { return _team; }
      set { _team = value; }
    }

    [ProtoMember(23, IsRequired = false, Name = @"sensor", DataFormat = DataFormat.Default), DefaultValue(null)]
    public TelemetryStateAltair.TelemetryStateAltairSensor sensor
    {
      get { return _sensor; }
      set { _sensor = value; }
    }

    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

    /// <summary>
    /// Same conversion as the ICM notification: built on each read, needs a non-null 16-byte guid,
    /// and is not serialized.
    /// </summary>
    public Guid Guid
    {
      get
      {
        return new Guid(guid);
      }
    }
  }
}


namespace Elronex.AlphaService.Telemetry.Messages
{
  /// <summary>
  /// All four members are IsRequired, so they are written even when a string is empty. None of them
  /// has an initializer, so a new instance starts with null strings.
  /// </summary>
  [ProtoContract(Name = @"TelemetryStateNodeUser")]
  public class TelemetryStateNodeUser : IExtensible
  {
    private byte[] _guid;
    private string _user_name;
    private string _first_name;
    private string _last_name;

    [ProtoMember(1, IsRequired = true, Name = @"guid", DataFormat = DataFormat.Default)]
    public byte[] guid
    {
      get { return _guid; }
      set { _guid = value; }
    }

    [ProtoMember(2, IsRequired = true, Name = @"user_name", DataFormat = DataFormat.Default)]
    public string user_name
    {
      get { return _user_name; }
      set { _user_name = value; }
    }

    [ProtoMember(3, IsRequired = true, Name = @"first_name", DataFormat = DataFormat.Default)]
    public string first_name
    {
      get { return _first_name; }
      set { _first_name = value; }
    }

    [ProtoMember(4, IsRequired = true, Name = @"last_name", DataFormat = DataFormat.Default)]
    public string last_name
    {
      get { return _last_name; }
      set { _last_name = value; }
    }

    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

    /// <summary>
    /// Built from guid on each read with the same 16-byte requirement; not serialized.
    /// </summary>
    public Guid Guid 
    {
      get 
      {
        return new Guid(guid);
      }
    }
  }
}

namespace Elronex.AlphaService.Telemetry.Messages
{
  [ProtoContract(Name = @"TelemetryStateNodeInfo")]
  public class TelemetryStateNodeInfo : IExtensible
  {
    /// <summary>
    /// Both string fields start as "", matching DefaultValue(""). An empty string is not written,
    /// and a missing one reads back as "" rather than null.
    /// </summary>
    private string _device_version = "";
    /// <summary>
    /// Starts at UNKNOWN, matching the DefaultValue, so UNKNOWN is never written and an absent tag
    /// 2 reads back as UNKNOWN.
    /// </summary>
    private TelemetryStateNodeInfoDeviceType _device_type = TelemetryStateNodeInfoDeviceType.UNKNOWN;
    private string _device_name = "";

    [ProtoMember(1, IsRequired = false, Name = @"device_version", DataFormat = DataFormat.Default), DefaultValue("")]
    public string device_version
    {
      get { return _device_version; }
      set { _device_version = value; }
    }

    [ProtoMember(2, IsRequired = false, Name = @"device_type", DataFormat = DataFormat.TwosComplement), DefaultValue(TelemetryStateNodeInfoDeviceType.UNKNOWN)]
    public TelemetryStateNodeInfoDeviceType device_type
    {
      get { return _device_type; }
      set { _device_type = value; }
    }

    [ProtoMember(3, IsRequired = false, Name = @"device_name", DataFormat = DataFormat.Default), DefaultValue("")]
    public string device_name
    {
      get { return _device_name; }
      set { _device_name = value; }
    }

    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

    /// <summary>
    /// protobuf-net changes:
    /// * remove method from enum.
    /// </summary>
    [ProtoContract(Name=@"TelemetryStateNodeInfoDeviceType")]
    public enum TelemetryStateNodeInfoDeviceType
    {

      /// <summary>
      /// Value fixes each member's wire number and Name its schema name. The numbers 0-5 must stay
      /// as they are, or stored or sent values would map to different device types.
      /// </summary>
      [ProtoEnum(Name=@"UNKNOWN", Value=0)]
      UNKNOWN = 0,

      [ProtoEnum(Name=@"LEGACY", Value=1)]
      LEGACY = 1,

      [ProtoEnum(Name=@"HUB", Value=2)]
      HUB = 2,

      [ProtoEnum(Name=@"ECB", Value=3)]
      ECB = 3,

      [ProtoEnum(Name=@"LOCAL_MONITORING", Value=4)]
      LOCAL_MONITORING = 4,

      [ProtoEnum(Name=@"CLOUD", Value=5)]
      CLOUD = 5,

    }
  }

}
