/*
 * Defines the protobuf-net contracts for a telemetry state message. The root TelemetryState
 * carries nodes, teams, sectors and an incident id. Alongside it, base-station records wrap a
 * shared TelemetryStateBaseStationBase in one of three variants: virtual, alpha base or lunar.
 * TelemetryStateBaseStation reads guid, name, icms and notifications by probing those variants in
 * a fixed order, so callers need not know which variant arrived. Lunar records nest search status,
 * alarm status with per-alarm details, and evacuation and par_check histories. Every class keeps
 * an IExtension so that fields with unknown tags survive a deserialize-serialize round trip.
 */
using Elronex.AlphaService.Messages;
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Elronex.AlphaService.Telemetry.Messages
{
    /// <summary>
    /// Root message. On the wire only the ProtoMember tag numbers identify fields, so renaming a
    /// property keeps compatibility with existing data while changing a tag number does not.
    /// </summary>
    [ProtoContract(Name = @"TelemetryState")]
    [AwsMessage(MessageType = @"telemetry_state")]
    public class TelemetryState : IExtensible, ITelemetryMessage
    {
        /// <summary>
        /// With IsRequired false, protobuf-net omits a value equal to its DefaultValue. So false is
        /// never written, and a message without this field decodes to the backing field's initial
        /// false.
        /// </summary>
        [ProtoMember(1, IsRequired = false, Name = @"request_state", DataFormat = DataFormat.Default)]
        [DefaultValue(default(bool))]
        public bool request_state
        {
            get => _request_state;
            set => _request_state = value;
        }
        /// <summary>
        /// Created once and never replaced. nodes has no setter, so protobuf-net appends decoded
        /// elements to this instance, and the property is never null, even for a message with no
        /// nodes.
        /// </summary>
        private readonly List<TelemetryStateNode> _nodes = new List<TelemetryStateNode>();
        [ProtoMember(2, Name = @"nodes", DataFormat = DataFormat.Default)]
        public List<TelemetryStateNode> nodes => _nodes;

        /// <summary>
        /// When the field is absent, the property keeps default(TelemetryStateTeams), and a value
        /// equal to that default is not written.
        /// </summary>
        [ProtoMember(3, IsRequired = false, Name = @"teams", DataFormat = DataFormat.Default)]
        [DefaultValue(default(TelemetryStateTeams))]
        public TelemetryStateTeams teams
        {
            get => _teams;
            set => _teams = value;
        }

        [ProtoMember(4, IsRequired = false, Name = @"sectors", DataFormat = DataFormat.Default)]
        [DefaultValue(default(TelemetryStateSectors))]
        public TelemetryStateSectors sectors
        {
            get => _sectors;
            set => _sectors = value;
        }

        /// <summary>
        /// Kept as raw bytes, not a Guid, and null is the default, so an unset id is left off the
        /// wire. A caller converting it with new Guid(byte[]) must supply exactly 16 bytes or that
        /// constructor throws.
        /// </summary>
        [ProtoMember(5, IsRequired = false, Name = @"incident_id_guid", DataFormat = DataFormat.Default)]
        [DefaultValue(null)]
        public byte[] incident_id_guid
        {
            get => _incident_id_guid;
            set => _incident_id_guid = value;
        }
        private TelemetryStateTeams _teams;
        private TelemetryStateSectors _sectors;
        private bool _request_state;
        private byte[] _incident_id_guid;

        /// <summary>
        /// Holds fields whose tags this contract does not declare, so they are written back out on
        /// re-serialization. Extensible.GetExtensionObject creates it lazily, and only when
        /// createIfMissing is true.
        /// </summary>
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// Wrapper holding one base station as one of three variant submessages, each carrying a
    /// TelemetryStateBaseStationBase; the read-only properties below pull the common data from
    /// whichever variant is set.
    /// </summary>
    [ProtoContract(Name = @"TelemetryStateBaseStation")]
    public class TelemetryStateBaseStation : IExtensible
    {
        /// <summary>
        /// Tag 1 variant. Like the other two, it stays null when absent, and a null variant is
        /// skipped on serialization.
        /// </summary>
        [ProtoMember(1, IsRequired = false, Name = @"virtual_base_station", DataFormat = DataFormat.Default)]
        [DefaultValue(default(TelemetryStateBaseStationVirtual))]
        public TelemetryStateBaseStationVirtual virtual_base_station
        {
            get => _virtual_base_station;
            set => _virtual_base_station = value;
        }

        [ProtoMember(2, IsRequired = false, Name = @"alpha_base", DataFormat = DataFormat.Default)]
        [DefaultValue(default(TelemetryStateBaseStationAlphaBase))]
        public TelemetryStateBaseStationAlphaBase alpha_base
        {
            get => _alpha_base;
            set => _alpha_base = value;
        }

        [ProtoMember(3, IsRequired = false, Name = @"lunar", DataFormat = DataFormat.Default)]
        [DefaultValue(default(TelemetryStateBaseStationLunar))]
        public TelemetryStateBaseStationLunar lunar
        {
            get => _lunar;
            set => _lunar = value;
        }

        private TelemetryStateBaseStationVirtual _virtual_base_station;
        private TelemetryStateBaseStationAlphaBase _alpha_base;
        private TelemetryStateBaseStationLunar _lunar;

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        /// <summary>
        /// Probes alpha_base, then virtual_base_station, then lunar, and uses the first non-null
        /// one, so a record with several variants set answers from the alpha base. With none set it
        /// throws DataMisalignedException. The guid bytes go through new Guid(byte[]), which throws
        /// unless the array is non-null and exactly 16 bytes. Example: a record with only lunar set
        /// and a 16-byte guid skips the first two checks and returns that lunar guid.
        /// </summary>
        public Guid Guid
        {
            get
            {
                if (_alpha_base != null) return new Guid(_alpha_base.base_station.guid);
                else if (_virtual_base_station != null) return new Guid(_virtual_base_station.base_station.guid);
                else if (_lunar != null) return new Guid(_lunar.base_station.guid);
                else throw new DataMisalignedException();
            }
        }
        /// <summary>
        /// Same probe order and same exception as Guid; yields the base's name, which decodes as ""
        /// rather than null when the sender left it out.
        /// </summary>
        public string Name
        {
            get
            {
                if (_alpha_base != null) return _alpha_base.base_station.name;
                else if (_virtual_base_station != null) return _virtual_base_station.base_station.name;
                else if (_lunar != null) return _lunar.base_station.name;
                else throw new DataMisalignedException();
            }
        }
        /// <summary>
        /// Returns the variant's own icms list rather than a copy, so adding to or removing from
        /// the result changes the message that will later be serialized.
        /// </summary>
        public IList<TelemetryStateIcm> Icms
        {
            get
            {
                if (_alpha_base != null) return _alpha_base.base_station.icms;
                else if (_virtual_base_station != null) return _virtual_base_station.base_station.icms;
                else if (_lunar != null) return _lunar.base_station.icms;
                else throw new DataMisalignedException();
            }
        }
        /// <summary>
        /// Same probe order as Guid, and like Icms it hands back the live list, so edits through it
        /// reach the message.
        /// </summary>
        public IList<TelemetryStateBaseNotification> Notifications
        {
            get
            {
                if (_alpha_base != null) return _alpha_base.base_station.notifications;
                else if (_virtual_base_station != null) return _virtual_base_station.base_station.notifications;
                else if (_lunar != null) return _lunar.base_station.notifications;
                else throw new DataMisalignedException();
            }
        }

        /// <summary>
        /// These flags test only whether their own variant is present and ignore the probe order
        /// above. A record with both alpha_base and virtual_base_station set reports IsVirtual true
        /// while Guid and Name come from alpha_base. Both flags are false for an alpha-base-only
        /// record and for an empty one.
        /// </summary>
        public bool IsVirtual => _virtual_base_station != null;
        public bool IsLunar => _lunar != null;
    }

    /// <summary>
    /// Fields shared by all three variants, reached through each variant's base_station property.
    /// </summary>
    [ProtoContract(Name = @"TelemetryStateBaseStationBase")]
    public class TelemetryStateBaseStationBase : IExtensible
    {
        /// <summary>
        /// Required, so default-value suppression does not apply to it. It is held as raw bytes,
        /// and TelemetryStateBaseStation.Guid needs exactly 16 of them to convert.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"guid", DataFormat = DataFormat.Default)]
        public byte[] guid
        {
            get => _guid;
            set => _guid = value;
        }

        [ProtoMember(2, IsRequired = false, Name = @"name", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string name
        {
            get => _name;
            set => _name = value;
        }

        /// <summary>
        /// TwosComplement writes the enum as a plain varint, and a value equal to BASE_CONNECTED is
        /// omitted on serialization.
        /// </summary>
        [ProtoMember(3, IsRequired = false, Name = @"state", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(TelemetryStateBaseStationState.BASE_CONNECTED)]
        public TelemetryStateBaseStationState state
        {
            get => _state;
            set => _state = value;
        }

        /// <summary>
        /// Get-only, so deserialization fills this instance. Tags 10 and 11 leave 4 through 9
        /// unassigned in this contract, so a new member must avoid 10 and 11 as well as 1 through
        /// 3.
        /// </summary>
        private readonly List<TelemetryStateIcm> _icms = new List<TelemetryStateIcm>();
        [ProtoMember(10, Name = @"icms", DataFormat = DataFormat.Default)]
        public List<TelemetryStateIcm> icms => _icms;

        private readonly List<TelemetryStateBaseNotification> _notifications = new List<TelemetryStateBaseNotification>();
        [ProtoMember(11, Name = @"notifications", DataFormat = DataFormat.Default)]
        public List<TelemetryStateBaseNotification> notifications => _notifications;

        /// <summary>
        /// Starts as "" to match DefaultValue(""). protobuf-net does not apply DefaultValue on
        /// read, so this initializer is what a message without a name decodes to.
        /// </summary>
        private string _name = @"";

        private TelemetryStateBaseStationState _state;

        private byte[] _guid;

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// Virtual variant: the shared base plus machine_name.
    /// </summary>
    [ProtoContract(Name = @"TelemetryStateBaseStationVirtual")]
    public class TelemetryStateBaseStationVirtual : IExtensible
    {
        /// <summary>
        /// TelemetryStateBaseStation dereferences base_station without a null check. A variant
        /// instance whose base_station is null therefore makes Guid, Name, Icms and Notifications
        /// throw NullReferenceException.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"base_station", DataFormat = DataFormat.Default)]
        public TelemetryStateBaseStationBase base_station
        {
            get => _base_station;
            set => _base_station = value;
        }

        [ProtoMember(2, IsRequired = false, Name = @"machine_name", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string machine_name
        {
            get => _machine_name;
            set => _machine_name = value;
        }

        private TelemetryStateBaseStationBase _base_station;
        /// <summary>
        /// Initialized to "" so an omitted machine_name, which the DefaultValue suppresses on
        /// write, reads back as the same "".
        /// </summary>
        private string _machine_name = "";

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// Alpha-base variant: the shared base plus serial numbers, firmware version, power readings
    /// and type_id.
    /// </summary>
    [ProtoContract(Name = @"TelemetryStateBaseStationAlphaBase")]
    public class TelemetryStateBaseStationAlphaBase : IExtensible
    {
        [ProtoMember(1, IsRequired = true, Name = @"base_station", DataFormat = DataFormat.Default)]
        public TelemetryStateBaseStationBase base_station
        {
            get => _base_station;
            set => _base_station = value;
        }

        [ProtoMember(2, IsRequired = false, Name = @"serial_number", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string serial_number
        {
            get => _serial_number;
            set => _serial_number = value;
        }

        [ProtoMember(3, IsRequired = false, Name = @"usb_serial_number", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string usb_serial_number
        {
            get => _usb_serial_number;
            set => _usb_serial_number = value;
        }

        /// <summary>
        /// Major and minor are separate ints, each omitted when 0, so firmware version 0.0 puts
        /// neither field on the wire.
        /// </summary>
        [ProtoMember(4, IsRequired = false, Name = @"firmware_version_major", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int firmware_version_major
        {
            get => _firmware_version_major;
            set => _firmware_version_major = value;
        }

        [ProtoMember(5, IsRequired = false, Name = @"firmware_version_minor", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int firmware_version_minor
        {
            get => _firmware_version_minor;
            set => _firmware_version_minor = value;
        }

        [ProtoMember(6, IsRequired = false, Name = @"is_power_lost", DataFormat = DataFormat.Default)]
        [DefaultValue(false)]
        public bool is_power_lost
        {
            get => _is_power_lost;
            set => _is_power_lost = value;
        }

        /// <summary>
        /// TwosComplement is a plain varint, so a negative power takes ten bytes on the wire while
        /// 0 is not written at all.
        /// </summary>
        [ProtoMember(7, IsRequired = false, Name = @"power", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int power
        {
            get => _power;
            set => _power = value;
        }

        [ProtoMember(8, IsRequired = false, Name = @"type_id", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int type_id
        {
            get => _type_id;
            set => _type_id = value;
        }

        private TelemetryStateBaseStationBase _base_station;
        private string _serial_number = "";
        private string _usb_serial_number = "";
        private int _firmware_version_major;
        private int _firmware_version_minor;
        private bool _is_power_lost;
        private int _power;
        private int _type_id;

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// One notification on a base station, stored in TelemetryStateBaseStationBase.notifications
    /// and read through TelemetryStateBaseStation.Notifications.
    /// </summary>
    [ProtoContract(Name = @"TelemetryStateBaseNotification")]
    public class TelemetryStateBaseNotification : IExtensible
    {
        [ProtoMember(1, IsRequired = true, Name = @"guid", DataFormat = DataFormat.Default)]
        public byte[] guid
        {
            get => _guid;
            set => _guid = value;
        }

        [ProtoMember(2, IsRequired = false, Name = @"severity", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(TelemetryNotificationSeverity.WARNING)]
        public TelemetryNotificationSeverity severity
        {
            get => _severity;
            set => _severity = value;
        }

        /// <summary>
        /// FixedSize writes the long as eight bytes whatever its magnitude. 0 is the default, so an
        /// unset time is omitted and decodes back to 0.
        /// </summary>
        [ProtoMember(3, IsRequired = false, Name = @"created_at", DataFormat = DataFormat.FixedSize)]
        [DefaultValue(default(long))]
        public long created_at
        {
            get => _created_at;
            set => _created_at = value;
        }

        [ProtoMember(4, IsRequired = false, Name = @"confirmed_at", DataFormat = DataFormat.FixedSize)]
        [DefaultValue(default(long))]
        public long confirmed_at
        {
            get => _confirmed_at;
            set => _confirmed_at = value;
        }

        [ProtoMember(5, IsRequired = false, Name = @"confirmed_by", DataFormat = DataFormat.Default)]
        [DefaultValue(default(TelemetryNotificationConfirmer))]
        public TelemetryNotificationConfirmer confirmed_by
        {
            get => _confirmed_by;
            set => _confirmed_by = value;
        }

        /// <summary>
        /// Tag 10 follows tag 5, leaving 6 through 9 unassigned here. A value equal to
        /// BASE_NOTIFICATION_POWER_LOST is omitted on write.
        /// </summary>
        [ProtoMember(10, IsRequired = false, Name = @"notification_type", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(TelemetryStateBaseNotificationType.BASE_NOTIFICATION_POWER_LOST)]
        public TelemetryStateBaseNotificationType notification_type
        {
            get => _notification_type;
            set => _notification_type = value;
        }

        /// <summary>
        /// Starts at WARNING to match the DefaultValue. A severity of WARNING is never written, so
        /// decoding must begin from WARNING to reproduce it.
        /// </summary>
        private TelemetryNotificationSeverity _severity = TelemetryNotificationSeverity.WARNING;
        private long _created_at;
        private long _confirmed_at;
        private TelemetryNotificationConfirmer _confirmed_by;
        private TelemetryStateBaseNotificationType _notification_type;

        private byte[] _guid;

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        /// <summary>
        /// Converts the raw bytes on every read and throws if guid is null or not exactly 16 bytes
        /// long.
        /// </summary>
        public Guid Guid => new Guid(guid);
    }

    /// <summary>
    /// Lunar variant: the shared base plus serial number, names, seat, battery and signal readings,
    /// location, search and alarm status, and evacuation and par_check state with their histories,
    /// on contiguous tags 1 through 20.
    /// </summary>
    [ProtoContract(Name = @"TelemetryStateBaseStationLunar")]
    public class TelemetryStateBaseStationLunar : IExtensible
    {
        [ProtoMember(1, IsRequired = true, Name = @"base_station", DataFormat = DataFormat.Default)]
        public TelemetryStateBaseStationBase base_station
        {
            get => _base_station;
            set => _base_station = value;
        }

        /// <summary>
        /// Unlike the string serial_number in TelemetryStateBaseStationAlphaBase, this one is a
        /// long written as a varint, so code comparing serial numbers across variants must convert
        /// one side.
        /// </summary>
        [ProtoMember(2, IsRequired = false, Name = @"serial_number", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(long))]
        public long serial_number
        {
            get => _serial_number;
            set => _serial_number = value;
        }

        [ProtoMember(3, IsRequired = false, Name = @"firefighter_name", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string firefighter_name
        {
            get => _firefighter_name;
            set => _firefighter_name = value;
        }

        [ProtoMember(4, IsRequired = false, Name = @"team_name", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string team_name
        {
            get => _team_name;
            set => _team_name = value;
        }

        /// <summary>
        /// Plain int, omitted when 0. The separate string seat_assignment at tag 16 is unrelated to
        /// it on the wire.
        /// </summary>
        [ProtoMember(5, IsRequired = false, Name = @"seat", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int seat
        {
            get => _seat;
            set => _seat = value;
        }

        [ProtoMember(6, IsRequired = false, Name = @"battery_status", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int battery_status
        {
            get => _battery_status;
            set => _battery_status = value;
        }

        [ProtoMember(7, IsRequired = false, Name = @"lte_signal_strength", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int lte_signal_strength
        {
            get => _lte_signal_strength;
            set => _lte_signal_strength = value;
        }

        [ProtoMember(8, IsRequired = false, Name = @"location", DataFormat = DataFormat.Default)]
        [DefaultValue(default(Location))]
        public Location location
        {
            get => _location;
            set => _location = value;
        }

        [ProtoMember(9, IsRequired = false, Name = @"search_target_status", DataFormat = DataFormat.Default)]
        [DefaultValue(default(TelemetryStateBaseStationLunarSearchStatus))]
        public TelemetryStateBaseStationLunarSearchStatus search_target_status
        {
            get => _search_target_status;
            set => _search_target_status = value;
        }

        [ProtoMember(10, IsRequired = false, Name = @"alarm_status", DataFormat = DataFormat.Default)]
        [DefaultValue(default(TelemetryStateBaseStationLunarAlarmStatus))]
        public TelemetryStateBaseStationLunarAlarmStatus alarm_status
        {
            get => _alarm_status;
            set => _alarm_status = value;
        }

        [ProtoMember(11, IsRequired = false, Name = @"software_version_major", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int software_version_major
        {
            get => _software_version_major;
            set => _software_version_major = value;
        }

        [ProtoMember(12, IsRequired = false, Name = @"software_version_minor", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int software_version_minor
        {
            get => _software_version_minor;
            set => _software_version_minor = value;
        }

        /// <summary>
        /// A value equal to LUNAR_NONE is omitted on serialization.
        /// </summary>
        [ProtoMember(13, IsRequired = false, Name = @"evacuation_state", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(TelemetryStateLunarEvacuation.LUNAR_NONE)]
        public TelemetryStateLunarEvacuation evacuation_state
        {
            get => _evacuation_state;
            set => _evacuation_state = value;
        }

        /// <summary>
        /// Get-only list filled in place on deserialization; an empty history is written as no
        /// entries at all.
        /// </summary>
        private readonly List<TelemetryStateLunarEvacuationHistory> _evacuation_history = new List<TelemetryStateLunarEvacuationHistory>();
        [ProtoMember(14, Name = @"evacuation_history", DataFormat = DataFormat.Default)]
        public List<TelemetryStateLunarEvacuationHistory> evacuation_history => _evacuation_history;

        /// <summary>
        /// Fixed eight-byte long. 0 is omitted and is also what an absent field decodes to, and
        /// connection_restored_at follows the same rule.
        /// </summary>
        [ProtoMember(15, IsRequired = false, Name = @"lost_link_recognized_at", DataFormat = DataFormat.FixedSize)]
        [DefaultValue(default(long))]
        public long lost_link_recognized_at
        {
            get => _lost_link_recognized_at;
            set => _lost_link_recognized_at = value;
        }

        [ProtoMember(16, IsRequired = false, Name = @"seat_assignment", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string seat_assignment
        {
            get => _seat_assignment;
            set => _seat_assignment = value;
        }

        [ProtoMember(17, IsRequired = false, Name = @"connection_restored_at", DataFormat = DataFormat.FixedSize)]
        [DefaultValue(default(long))]
        public long connection_restored_at
        {
            get => _connection_restored_at;
            set => _connection_restored_at = value;
        }

        [ProtoMember(18, IsRequired = false, Name = @"par_check_state", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(TelemetryStateLunarParCheck.LUNAR_PAR_CHECK_UNSPECIFIED)]
        public TelemetryStateLunarParCheck par_check_state
        {
            get => _par_check_state;
            set => _par_check_state = value;
        }

        /// <summary>
        /// Filled in place on deserialization like evacuation_history, so the property is never
        /// null.
        /// </summary>
        private readonly List<TelemetryStateLunarParCheckHistory> _par_check_history = new List<TelemetryStateLunarParCheckHistory>();
        [ProtoMember(19, Name = @"par_check_history", DataFormat = DataFormat.Default)]
        public List<TelemetryStateLunarParCheckHistory> par_check_history => _par_check_history;

        /// <summary>
        /// Starts as "" so that a suppressed default reads back unchanged, the same rule the other
        /// string fields follow.
        /// </summary>
        [ProtoMember(20, IsRequired = false, Name = @"displayed_name", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string displayed_name
        {
            get => _displayed_name;
            set => _displayed_name = value;
        }

        private TelemetryStateBaseStationBase _base_station;
        private long _serial_number;
        private string _firefighter_name = "";
        private string _team_name = "";
        private int _seat;
        private int _battery_status;
        private int _lte_signal_strength;
        private Location _location;
        private TelemetryStateBaseStationLunarSearchStatus _search_target_status;
        private TelemetryStateBaseStationLunarAlarmStatus _alarm_status;
        private int _software_version_major;
        private int _software_version_minor;
        private TelemetryStateLunarEvacuation _evacuation_state;
        private long _lost_link_recognized_at;
        private string _seat_assignment = "";
        private long _connection_restored_at;
        private TelemetryStateLunarParCheck _par_check_state;
        private string _displayed_name = "";

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// Used both as the lunar record's own search_target_status and as each entry of
    /// TelemetryStateBaseStationLunarAlarmStatus.searcher_status.
    /// </summary>
    [ProtoContract(Name = @"TelemetryStateBaseStationLunarSearchStatus")]
    public class TelemetryStateBaseStationLunarSearchStatus : IExtensible
    {
        [ProtoMember(1, IsRequired = false, Name = @"serial_number", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(long))]
        public long serial_number
        {
            get => _serial_number;
            set => _serial_number = value;
        }

        [ProtoMember(2, IsRequired = false, Name = @"firefighter_name", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string firefighter_name
        {
            get => _firefighter_name;
            set => _firefighter_name = value;
        }

        /// <summary>
        /// Plain int, omitted when 0. The same rule holds for serial_number above, whose default is
        /// 0.
        /// </summary>
        [ProtoMember(3, IsRequired = false, Name = @"search_time", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int search_time
        {
            get => _search_time;
            set => _search_time = value;
        }

        private long _serial_number;
        private string _firefighter_name = "";
        private int _search_time;

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// Pairs one alarm type with its creation time; instances make up
    /// TelemetryStateBaseStationLunarAlarmStatus.alarms_active_details.
    /// </summary>
    [ProtoContract(Name = @"TelemetryStateBaseStationLunarAlarmDetail")]
    public class TelemetryStateBaseStationLunarAlarmDetail : IExtensible
    {
        /// <summary>
        /// Omitted when equal to LUNAR_ALARM_TYPES_UNSPECIFIED; created_at below is a fixed
        /// eight-byte long, omitted when 0.
        /// </summary>
        [ProtoMember(1, IsRequired = false, Name = @"alarm", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(TelemetryStateBaseStationLunarAlarmTypes.LUNAR_ALARM_TYPES_UNSPECIFIED)]
        public TelemetryStateBaseStationLunarAlarmTypes alarm
        {
            get => _alarm;
            set => _alarm = value;
        }

        [ProtoMember(2, IsRequired = false, Name = @"created_at", DataFormat = DataFormat.FixedSize)]
        [DefaultValue(default(long))]
        public long created_at
        {
            get => _created_at;
            set => _created_at = value;
        }

        private TelemetryStateBaseStationLunarAlarmTypes _alarm;
        private long _created_at;

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// Holds active alarms twice: as bare enum values in alarms_active and as details with
    /// timestamps in alarms_active_details. Nothing in these classes ties the two lists together,
    /// so readers must pick which one to trust.
    /// </summary>
    [ProtoContract(Name = @"TelemetryStateBaseStationLunarAlarmStatus")]
    public class TelemetryStateBaseStationLunarAlarmStatus : IExtensible
    {
        /// <summary>
        /// Getter-only auto-property, so protobuf-net appends decoded values to this list. Each
        /// enum element is encoded as a varint under tag 1.
        /// </summary>
        [ProtoMember(1, Name = @"alarms_active", DataFormat = DataFormat.TwosComplement)]
        public List<TelemetryStateBaseStationLunarAlarmTypes> alarms_active { get; } = new List<TelemetryStateBaseStationLunarAlarmTypes>();

        /// <summary>
        /// Carries tag 4 though declared second. protobuf-net orders fields by tag, not by
        /// declaration order, and tags 1 through 4 are now all taken in this contract.
        /// </summary>
        [ProtoMember(4, Name = @"alarms_active_details", DataFormat = DataFormat.Default)]
        public List<TelemetryStateBaseStationLunarAlarmDetail> alarms_active_details { get; } = new List<TelemetryStateBaseStationLunarAlarmDetail>();

        [ProtoMember(2, IsRequired = false, Name = @"alarm_time", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int alarm_time
        {
            get => _alarm_time;
            set => _alarm_time = value;
        }

        /// <summary>
        /// searcher_status reuses TelemetryStateBaseStationLunarSearchStatus for each entry and is
        /// filled in place on deserialization.
        /// </summary>
        private readonly List<TelemetryStateBaseStationLunarSearchStatus> _searcher_status = new List<TelemetryStateBaseStationLunarSearchStatus>();
        [ProtoMember(3, Name = @"searcher_status", DataFormat = DataFormat.Default)]
        public List<TelemetryStateBaseStationLunarSearchStatus> searcher_status => _searcher_status;

        private int _alarm_time;

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// One entry of TelemetryStateBaseStationLunar.evacuation_history. Its four timestamps are
    /// fixed eight-byte longs, each omitted when 0 and decoding to 0 when absent.
    /// </summary>
    [ProtoContract(Name = @"TelemetryStateLunarEvacuationHistory")]
    public class TelemetryStateLunarEvacuationHistory : IExtensible
    {
        [ProtoMember(1, IsRequired = false, Name = @"requested_at", DataFormat = DataFormat.FixedSize)]
        [DefaultValue(default(long))]
        public long requested_at
        {
            get => _requested_at;
            set => _requested_at = value;
        }

        [ProtoMember(2, IsRequired = false, Name = @"received_at", DataFormat = DataFormat.FixedSize)]
        [DefaultValue(default(long))]
        public long received_at
        {
            get => _received_at;
            set => _received_at = value;
        }

        [ProtoMember(3, IsRequired = false, Name = @"confirmed_at", DataFormat = DataFormat.FixedSize)]
        [DefaultValue(default(long))]
        public long confirmed_at
        {
            get => _confirmed_at;
            set => _confirmed_at = value;
        }

        [ProtoMember(4, IsRequired = false, Name = @"reset_at", DataFormat = DataFormat.FixedSize)]
        [DefaultValue(default(long))]
        public long reset_at
        {
            get => _reset_at;
            set => _reset_at = value;
        }

        private long _requested_at;
        private long _received_at;
        private long _confirmed_at;
        private long _reset_at;

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}
