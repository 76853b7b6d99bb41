/*
 * Holds the state reported for an AlphaScout ICM: the shared base state in icm, raw battery and
 * temperature readings, firmware and software versions, radio, pairing and serial identifiers,
 * logon progress and an optional altair block. protobuf-net maps each property to the number in
 * its ProtoMember attribute and writes ints and enums as plain varints. A value equal to its
 * DefaultValue is not written, and a missing field keeps the field's initial value. The
 * initializer and the DefaultValue of each property therefore have to agree, or an omitted value
 * would read back as a different number.
 */
using System.ComponentModel;
using ProtoBuf;

namespace Elronex.AlphaService.Telemetry.Messages
{
    [ProtoContract(Name = @"TelemetryStateIcmAlphaScout")]
    public class TelemetryStateIcmAlphaScout : ProtoBuf.IExtensible
    {
        /// <summary>
        /// Marked required, and TelemetryStateIcm's Guid and Icm read through it without a null
        /// check, so every AlphaScout built or received needs an icm.
        /// </summary>
        private TelemetryStateIcmBase _icm;
        [ProtoMember(1, IsRequired = true, Name = @"icm", DataFormat = DataFormat.Default)]
        public TelemetryStateIcmBase icm
        {
            get
            {
                return _icm;
            }
            set
            {
                _icm = value;
            }
        }
        private int _vcn;
        /// <summary>
        /// TwosComplement writes the int as a plain varint: 0 to 127 takes one byte and any
        /// negative value takes ten, unlike the ZigZag longs in TelemetryStateIcmBase.
        /// </summary>
        [ProtoMember(2, IsRequired = false, Name = @"vcn", DataFormat = DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int vcn
        {
            get
            {
                return _vcn;
            }
            set
            {
                _vcn = value;
            }
        }

        /// <summary>
        /// The initial value and the DefaultValue are both int.MaxValue (2147483647), so that
        /// reading is left off the wire and an absent battery_raw reads back as 2147483647, not 0;
        /// change both together or a missing field turns into another number.
        /// </summary>
        private int _battery_raw = (int)2147483647;
        [ProtoMember(3, IsRequired = false, Name = @"battery_raw", DataFormat = DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue((int)2147483647)]
        public int battery_raw
        {
            get { return this._battery_raw; }
            set { this._battery_raw = value; }
        }

        /// <summary>
        /// Major and minor are separate fields that each default to 0, so a device that sends
        /// neither reads as version 0.0.
        /// </summary>
        private int _firmware_version_major;
        [ProtoMember(4, IsRequired = false, Name = @"firmware_version_major", DataFormat = DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int firmware_version_major
        {
            get { return this._firmware_version_major; }
            set { this._firmware_version_major = value; }
        }

        private int _firmware_version_minor;
        [ProtoMember(5, IsRequired = false, Name = @"firmware_version_minor", DataFormat = DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int firmware_version_minor
        {
            get { return this._firmware_version_minor; }
            set { this._firmware_version_minor = value; }
        }

        private TelemetryStateIcmFunction _function;
        [ProtoMember(6, IsRequired = false, Name = @"function", DataFormat = DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(TelemetryStateIcmFunction.NORMAL)]
        public TelemetryStateIcmFunction function
        {
            get { return this._function; }
            set { this._function = value; }
        }

        /// <summary>
        /// Only true is written for these bools; false is the default and is omitted, so a missing
        /// flag reads as false.
        /// </summary>
        private bool _is_companion_linked;
        [ProtoMember(7, IsRequired = false, Name = @"is_companion_linked", DataFormat = DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(default(bool))]
        public bool is_companion_linked
        {
            get { return this._is_companion_linked; }
            set { this._is_companion_linked = value; }
        }

        private bool _is_relayed;
        [ProtoMember(8, IsRequired = false, Name = @"is_relayed", DataFormat = DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(default(bool))]
        public bool is_relayed
        {
            get { return this._is_relayed; }
            set { this._is_relayed = value; }
        }

        private TelemetryStateIcmLogonState _logon_state;
        [ProtoMember(9, IsRequired = false, Name = @"logon_state", DataFormat = DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(TelemetryStateIcmLogonState.NEW_DEVICE)]
        public TelemetryStateIcmLogonState logon_state
        {
            get { return this._logon_state; }
            set { this._logon_state = value; }
        }

        private int _paired_alphamitter_id;
        /// <summary>
        /// These identifiers default to 0 and 0 is not written, so a receiver cannot tell an id of
        /// 0 from one that was never sent.
        /// </summary>
        [ProtoMember(10, IsRequired = false, Name = @"paired_alphamitter_id", DataFormat = DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int paired_alphamitter_id
        {
            get { return this._paired_alphamitter_id; }
            set { this._paired_alphamitter_id = value; }
        }
        private int _preferred_basestation_id;
        [ProtoMember(11, IsRequired = false, Name = @"preferred_basestation_id", DataFormat = DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int preferred_basestation_id
        {
            get { return this._preferred_basestation_id; }
            set { this._preferred_basestation_id = value; }
        }

        private int _radiomodule_id;
        [ProtoMember(12, IsRequired = false, Name = @"radiomodule_id", DataFormat = DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int radiomodule_id
        {
            get { return this._radiomodule_id; }
            set { this._radiomodule_id = value; }
        }

        private int _serial_number;
        [ProtoMember(13, IsRequired = false, Name = @"serial_number", DataFormat = DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int serial_number
        {
            get { return this._serial_number; }
            set { this._serial_number = value; }
        }

        /// <summary>
        /// Same int.MaxValue pairing as battery_raw, so an absent value reads as 2147483647; adding
        /// even 1 to it in unchecked arithmetic wraps to -2147483648, so test for that value before
        /// using it as a count.
        /// </summary>
        private int _minutes_afters_logon = (int)2147483647;
        [ProtoMember(14, IsRequired = false, Name = @"minutes_afters_logon", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue((int)2147483647)]
        public int minutes_afters_logon
        {
            get { return this._minutes_afters_logon; }
            set { this._minutes_afters_logon = value; }
        }

        private int _software_version_major;
        [ProtoMember(15, IsRequired = false, Name = @"software_version_major", DataFormat = DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int software_version_major
        {
            get { return this._software_version_major; }
            set { this._software_version_major = value; }
        }

        private int _software_version_minor;
        [ProtoMember(16, IsRequired = false, Name = @"software_version_minor", DataFormat = DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int software_version_minor
        {
            get { return this._software_version_minor; }
            set { this._software_version_minor = value; }
        }

        /// <summary>
        /// Follows the same rule as battery_raw: left out when it equals int.MaxValue, and read
        /// back as int.MaxValue when absent.
        /// </summary>
        private int _temperature_raw = (int)2147483647;
        [ProtoMember(17, IsRequired = false, Name = @"temperature_raw", DataFormat = DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue((int)2147483647)]
        public int temperature_raw
        {
            get { return this._temperature_raw; }
            set { this._temperature_raw = value; }
        }

        private TelemetryStateIcmAlphaMitterState _alphamitter_state;
        [ProtoMember(18, IsRequired = false, Name = @"alphamitter_state", DataFormat = DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(TelemetryStateIcmAlphaMitterState.ALPHAMITTER_NONE)]
        public TelemetryStateIcmAlphaMitterState alphamitter_state
        {
            get { return this._alphamitter_state; }
            set { this._alphamitter_state = value; }
        }

        private AlphaScoutLogonSequence _logon_sequence;
        /// <summary>
        /// Written as the integer of an AlphaScoutLogonSequence member, so renumbering that enum
        /// changes what stored or received messages mean; New (0) is the default and is not
        /// written.
        /// </summary>
        [ProtoMember(19, IsRequired = false, Name = @"logon_sequence", DataFormat = DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(AlphaScoutLogonSequence.New)]
        public AlphaScoutLogonSequence logon_sequence
        {
            get { return this._logon_sequence; }
            set { this._logon_sequence = value; }
        }

        private int _message_id;
        [ProtoMember(20, IsRequired = false, Name = @"message_id", DataFormat = DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int message_id
        {
            get { return this._message_id; }
            set { this._message_id = value; }
        }

        private int _serial_number_short;
        /// <summary>
        /// Field number 25 follows 20, with 21 to 24 not mapped by this class; data sent under
        /// those numbers is kept in extensionObject rather than dropped.
        /// </summary>
        [ProtoMember(25, IsRequired = false, Name = @"serial_number_short", DataFormat = DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int serial_number_short
        {
            get { return this._serial_number_short; }
            set { this._serial_number_short = value; }
        }

        private TelemetryStateAltair _altair;
        /// <summary>
        /// Field 200 stands apart from the rest; altair stays null unless the sender included it,
        /// and null is not written.
        /// </summary>
        [ProtoMember(200, IsRequired = false, Name = @"altair", DataFormat = DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public TelemetryStateAltair altair
        {
            get { return this._altair; }
            set { this._altair = value; }
        }

        /// <summary>
        /// Keeps fields this class does not map, so writing the message again sends them back out
        /// unchanged.
        /// </summary>
        private ProtoBuf.IExtension extensionObject;
        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
