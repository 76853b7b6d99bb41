/*
 * Carries the state shared by both ICM variants: the device guid, names, connection and evacuation
 * state, long timestamps, seat and timing values, four repeated histories and an optional physical
 * or virtual cylinder. Field numbers are grouped: 1 to 22 scalars, 50 to 53 lists, 100 and 101
 * cylinders, 110 to 114 the DeviceAdded values. Longs use ZigZag and ints plain varints. Values
 * equal to their DefaultValue are not written, and the initializers match those defaults so absent
 * fields read back as them. The helper properties at the end turn guid into a Guid and pick
 * whichever cylinder is present.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace Elronex.AlphaService.Telemetry.Messages
{
    [ProtoContract(Name = @"TelemetryStateIcmBase")]
    public class TelemetryStateIcmBase : ProtoBuf.IExtensible
    {
        /// <summary>
        /// Required, and the Guid property hands it straight to the Guid constructor, which takes
        /// only a 16-byte array; null or any other length throws when Guid is read.
        /// </summary>
        private byte[] _guid;
        [ProtoMember(1, IsRequired = true, Name = @"guid", DataFormat = DataFormat.Default)]
        public byte[] guid
        {
            get { return this._guid; }
            set { this._guid = value; }
        }

        private TelemetryStateIcmEvacuation _evacuation_state;
        /// <summary>
        /// Enums here are written as their integer values, so renumbering an enum's members changes
        /// what existing messages mean.
        /// </summary>
        [ProtoMember(2, IsRequired = false, Name = @"evacuation_state", DataFormat = DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(TelemetryStateIcmEvacuation.NONE)]
        public TelemetryStateIcmEvacuation evacuation_state
        {
            get { return this._evacuation_state; }
            set { this._evacuation_state = value; }
        }

        /// <summary>
        /// The initializer equals the DefaultValue, so an absent name reads back as that value
        /// rather than null and can be used without a null check after deserializing.
        /// </summary>
        private string _firefighter_name = "";
        [ProtoMember(3, IsRequired = false, Name = @"firefighter_name", DataFormat = DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string firefighter_name
        {
            get { return this._firefighter_name; }
            set { this._firefighter_name = value; }
        }

        private string _team_name = "";
        [ProtoMember(4, IsRequired = false, Name = @"team_name", DataFormat = DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string team_name
        {
            get { return this._team_name; }
            set { this._team_name = value; }
        }

        private TelemetryStateIcmState _state;
        [ProtoMember(5, IsRequired = false, Name = @"state", DataFormat = DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(TelemetryStateIcmState.CONNECTED)]
        public TelemetryStateIcmState state
        {
            get { return this._state; }
            set { this._state = value; }
        }

        private long _current_status_received;
        /// <summary>
        /// ZigZag maps signed values to unsigned before the varint, so -1 becomes 1, 1 becomes 2
        /// and -2 becomes 3, keeping small negatives short; 0 is the default and not written, so a
        /// zero timestamp and a missing one look the same.
        /// </summary>
        [ProtoMember(6, IsRequired = false, Name = @"current_status_received", DataFormat = DataFormat.ZigZag)]
        [global::System.ComponentModel.DefaultValue(default(long))]
        public long current_status_received
        {
            get { return this._current_status_received; }
            set { this._current_status_received = value; }
        }

        private long _started_at;
        [ProtoMember(7, IsRequired = false, Name = @"started_at", DataFormat = DataFormat.ZigZag)]
        [global::System.ComponentModel.DefaultValue(default(long))]
        public long started_at
        {
            get { return this._started_at; }
            set { this._started_at = value; }
        }

        private long _start_breathing_recognized_at;
        [ProtoMember(8, IsRequired = false, Name = @"start_breathing_recognized_at", DataFormat = DataFormat.ZigZag)]
        [global::System.ComponentModel.DefaultValue(default(long))]
        public long start_breathing_recognized_at
        {
            get { return this._start_breathing_recognized_at; }
            set { this._start_breathing_recognized_at = value; }
        }

        private int _minutes_remaining;
        /// <summary>
        /// A plain varint like the ints in TelemetryStateIcmAlphaScout, so a negative value here
        /// costs ten bytes on the wire.
        /// </summary>
        [ProtoMember(9, IsRequired = false, Name = @"minutes_remaining", DataFormat = DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int minutes_remaining
        {
            get { return this._minutes_remaining; }
            set { this._minutes_remaining = value; }
        }

        private int _device_status;
        [ProtoMember(10, IsRequired = false, Name = @"device_status", DataFormat = DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int device_status
        {
            get { return this._device_status; }
            set { this._device_status = value; }
        }

        private long _incident_started_at;
        [ProtoMember(11, IsRequired = false, Name = @"incident_started_at", DataFormat = DataFormat.ZigZag)]
        [global::System.ComponentModel.DefaultValue(default(long))]
        public long incident_started_at
        {
            get { return this._incident_started_at; }
            set { this._incident_started_at = value; }
        }

        private long _lost_link_recognized_at;
        [ProtoMember(12, IsRequired = false, Name = @"lost_link_recognized_at", DataFormat = DataFormat.ZigZag)]
        [global::System.ComponentModel.DefaultValue(default(long))]
        public long lost_link_recognized_at
        {
            get { return this._lost_link_recognized_at; }
            set { this._lost_link_recognized_at = value; }
        }

        private long _pressure_calculated_at;
        [ProtoMember(13, IsRequired = false, Name = @"pressure_calculated_at", DataFormat = DataFormat.ZigZag)]
        [global::System.ComponentModel.DefaultValue(default(long))]
        public long pressure_calculated_at
        {
            get { return this._pressure_calculated_at; }
            set { this._pressure_calculated_at = value; }
        }

        private long _on_way_home_started_at;
        [ProtoMember(14, IsRequired = false, Name = @"on_way_home_started_at", DataFormat = DataFormat.ZigZag)]
        [global::System.ComponentModel.DefaultValue(default(long))]
        public long on_way_home_started_at
        {
            get { return this._on_way_home_started_at; }
            set { this._on_way_home_started_at = value; }
        }

        private long _finished_at;
        [ProtoMember(15, IsRequired = false, Name = @"finished_at", DataFormat = DataFormat.ZigZag)]
        [global::System.ComponentModel.DefaultValue(default(long))]
        public long finished_at
        {
            get { return this._finished_at; }
            set { this._finished_at = value; }
        }

        /// <summary>
        /// 255 is both the initial value and the DefaultValue, so a seat number of 255 is omitted
        /// and an absent field reads back as 255, while seat 0 differs from the default and is
        /// written.
        /// </summary>
        private int _seat_number = (int) 255;
        [ProtoMember(16, IsRequired = false, Name = @"seat_number", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue((int) 255)]
        public int seat_number
        {
            get { return this._seat_number; }
            set { this._seat_number = value; }
        }

        /// <summary>
        /// -1 is both the initial value and the DefaultValue, so -1 is never sent and 0 is; other
        /// negatives are short under ZigZag, for example -2 encodes as the single byte 3.
        /// </summary>
        private long _time_remaining = (long)-1;
        [ProtoMember(17, IsRequired = false, Name = @"time_remaining", DataFormat = DataFormat.ZigZag)]
        [DefaultValue((long)-1)]
        public long time_remaining
        {
            get { return this._time_remaining; }
            set { this._time_remaining = value; }
        }

        private string _seat = "";
        /// <summary>
        /// Same pairing as the name fields: the initializer and the DefaultValue match, so an
        /// absent seat reads back as that value instead of null.
        /// </summary>
        [ProtoMember(18, IsRequired = false, Name = @"seat", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string seat
        {
            get { return this._seat; }
            set { this._seat = value; }
        }

        private TelemetryStateIcmDeviceType _device_type;
        [ProtoMember(19, IsRequired = false, Name = @"device_type", DataFormat = DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(TelemetryStateIcmDeviceType.DEVICE_TYPE_LEGACY)]
        public TelemetryStateIcmDeviceType device_type
        {
            get { return this._device_type; }
            set { this._device_type = value; }
        }

        private int _device_features;
        /// <summary>
        /// Defaults to 0, which is not written, so a missing field and a value of 0 read the same.
        /// </summary>
        [ProtoMember(20, IsRequired = false, Name = @"device_features", DataFormat = DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int device_features
        {
            get { return this._device_features; }
            set { this._device_features = value; }
        }

        private long _location_reached_at;
        [ProtoMember(21, IsRequired = false, Name = @"location_reached_at", DataFormat = DataFormat.ZigZag)]
        [global::System.ComponentModel.DefaultValue(default(long))]
        public long location_reached_at
        {
            get { return this._location_reached_at; }
            set { this._location_reached_at = value; }
        }

        private TelemetryStateIcmParCheck _par_check_state;
        [ProtoMember(22, IsRequired = false, Name = @"par_check_state", DataFormat = DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(TelemetryStateIcmParCheck.PAR_CHECK_UNSPECIFIED)]
        public TelemetryStateIcmParCheck par_check_state
        {
            get { return this._par_check_state; }
            set { this._par_check_state = value; }
        }

        /// <summary>
        /// Readonly and get-only: protobuf-net fills the existing list on read by adding each
        /// repeated element in wire order, and callers change it with Add or Clear rather than
        /// replacing it; deserializing into an instance that already holds items appends to them.
        /// </summary>
        private readonly List<TelemetryStateIcmNotification> _notifications = new List<TelemetryStateIcmNotification>();
        [ProtoMember(50, Name = @"notifications", DataFormat = DataFormat.Default)]
        public List<TelemetryStateIcmNotification> notifications
        {
            get { return this._notifications; }
        }

        private readonly List<TelemetryStateIcmEvacuationHistory> _evacuation_history = new List<TelemetryStateIcmEvacuationHistory>();
        [ProtoMember(51, Name = @"evacuation_history", DataFormat = DataFormat.Default)]
        public List<TelemetryStateIcmEvacuationHistory> evacuation_history
        {
            get { return this._evacuation_history; }
        }

        /// <summary>
        /// Same pattern as notifications; an empty list writes nothing, so an empty list and an
        /// absent field cannot be told apart.
        /// </summary>
        private readonly List<TelemetryStateIcmEvent> _events = new List<TelemetryStateIcmEvent>();
        [ProtoMember(52, Name = @"events", DataFormat = DataFormat.Default)]
        public List<TelemetryStateIcmEvent> events
        {
            get { return this._events; }
        }

        private readonly List<TelemetryStateIcmParCheckHistory> _par_check_history = new List<TelemetryStateIcmParCheckHistory>();
        [ProtoMember(53, Name = @"par_check_history", DataFormat = DataFormat.Default)]
        public List<TelemetryStateIcmParCheckHistory> par_check_history
        {
            get { return this._par_check_history; }
        }

        private TelemetryStateCylinder _cylinder;
        /// <summary>
        /// Both cylinder fields are optional and null unless sent; the Cylinder property below
        /// decides which one callers see.
        /// </summary>
        [ProtoMember(100, IsRequired = false, Name = @"cylinder", DataFormat = DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public TelemetryStateCylinder cylinder
        {
            get { return this._cylinder; }
            set { this._cylinder = value; }
        }

        private TelemetryStateVirtualCylinder _virtual_cylinder;
        [ProtoMember(101, IsRequired = false, Name = @"virtual_cylinder", DataFormat = DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public TelemetryStateVirtualCylinder virtual_cylinder
        {
            get { return this._virtual_cylinder; }
            set { this._virtual_cylinder = value; }
        }

        private long _DeviceAddedEscape;
        /// <summary>
        /// The five DeviceAdded values are ZigZag longs at 110 to 114 that default to 0, which is
        /// not written.
        /// </summary>
        [ProtoMember(110, IsRequired = false, Name = @"DeviceAddedEscape", DataFormat = DataFormat.ZigZag)]
        [global::System.ComponentModel.DefaultValue(default(long))]
        public long DeviceAddedEscape
        {
            get { return this._DeviceAddedEscape; }
            set { this._DeviceAddedEscape = value; }
        }

        private long _DeviceAddedSecondMan;
        [ProtoMember(111, IsRequired = false, Name = @"DeviceAddedSecondMan", DataFormat = DataFormat.ZigZag)]
        [global::System.ComponentModel.DefaultValue(default(long))]
        public long DeviceAddedSecondMan
        {
            get { return this._DeviceAddedSecondMan; }
            set { this._DeviceAddedSecondMan = value; }
        }

        private long _DeviceAddedPortable;
        [ProtoMember(112, IsRequired = false, Name = @"DeviceAddedPortable", DataFormat = DataFormat.ZigZag)]
        [global::System.ComponentModel.DefaultValue(default(long))]
        public long DeviceAddedPortable
        {
            get { return this._DeviceAddedPortable; }
            set { this._DeviceAddedPortable = value; }
        }

        private long _DeviceAddedTic;
        [ProtoMember(113, IsRequired = false, Name = @"DeviceAddedTic", DataFormat = DataFormat.ZigZag)]
        [global::System.ComponentModel.DefaultValue(default(long))]
        public long DeviceAddedTic
        {
            get { return this._DeviceAddedTic; }
            set { this._DeviceAddedTic = value; }
        }

        private long _DeviceAddedChemicalProtectionSuite;
        [ProtoMember(114, IsRequired = false, Name = @"DeviceAddedChemicalProtectionSuite", DataFormat = DataFormat.ZigZag)]
        [global::System.ComponentModel.DefaultValue(default(long))]
        public long DeviceAddedChemicalProtectionSuite
        {
            get { return this._DeviceAddedChemicalProtectionSuite; }
            set { this._DeviceAddedChemicalProtectionSuite = value; }
        }


        private ProtoBuf.IExtension extensionObject;
        /// <summary>
        /// Holds fields this class does not map, so they are written back when the message is
        /// serialized again.
        /// </summary>
        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

        public Guid Guid
        {
            get
            {
                // Creates a new Guid on each read; the Guid(byte[]) constructor reads the first
                // three groups little-endian, so the string form does not list the bytes in array
                // order.
                return new Guid(guid);
            }
        }

        public bool HasCylinder
        {
            get 
            {
                // True when either cylinder is set, which is exactly when Cylinder below does not
                // throw.
                return _virtual_cylinder != null || _cylinder != null;
            }
        }

        public bool HasVirtualCylinder
        {
            get 
            {
                return _virtual_cylinder != null;
            }
        }

        public TelemetryStateCylinder Cylinder
        {
            get
            {
                // The virtual cylinder wins when both are set, and its inner cylinder is returned
                // without a check, so the result is null whenever virtual_cylinder holds none.
                if (_virtual_cylinder != null)
                {
                    return _virtual_cylinder.cylinder;
                }
                else if (_cylinder != null)
                {
                    return _cylinder;
                }

                // Neither cylinder is set; test HasCylinder first to avoid this exception.
                throw new DataMisalignedException();
            }
        }

    }
}
