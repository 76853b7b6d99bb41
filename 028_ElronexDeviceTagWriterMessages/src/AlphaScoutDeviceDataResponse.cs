/*
 * Carries a device's identity and status report as a protobuf-net message with fourteen integer or
 * enum fields, each numbered for the wire. RealTimeClock converts between the five separate clock
 * fields and a DateTime. When the stored year has only two digits, it widens it by comparing it
 * with today's year. Equals, GetHashCode and the == and != operators cover every field plus the
 * protobuf extension object, so equality and hashing stay consistent. The extension object is
 * created lazily by protobuf-net through the explicit IExtensible implementation.
 */
using System;

namespace Elronex.Device.TagWriter.Messages {
    
    
    /// <summary>Holds the device data response message</summary>
    [global::ProtoBuf.ProtoContractAttribute(Name=@"AlphaScoutDeviceDataResponse")]
    public class AlphaScoutDeviceDataResponse : global::ProtoBuf.IExtensible, ITagWriterAlphaScoutMessageData
    {
        /// <summary>
        /// Backing fields for the protobuf properties further down. Equals and GetHashCode read
        /// these directly, so a new field must be added to both as well as given a ProtoMember
        /// number.
        /// </summary>
        private int _instrument_id;
        private int _real_time_clock_day;
        private int _real_time_clock_month;
        private int _real_time_clock_year;
        private int _real_time_clock_hour;
        private int _real_time_clock_minute;
        private int _serial_id;
        private int _firmware_release;
        private int _firmware_build;
        private UnitType _unit_type;
        private int _radiomodule_serial_id;
        private int _radiomodule_firmware_release;
        private int _radiomodule_firmware_build;
        private int _preferred_basestation_id;

        /// <summary>
        ///     Returns the real time clock in a valid DateTime object
        /// </summary>
        public DateTime RealTimeClock
        {
            // Builds the DateTime from the stored fields, with seconds fixed at zero. Month, day,
            // hour and minute are passed through without checks, so a month or day of 0, as on a
            // new instance, makes the DateTime constructor throw ArgumentOutOfRangeException.
            get
            {
                // A year of 100 or more is used as is. A year below 100 is read as two digits
                // against today. In 2024 the pivot is 24 and the century is 2000, so 23 and 24
                // become 2023 and 2024, while 25 becomes 1925. Years ahead of the current
                // two-digit year are taken as the previous century.
                var year = real_time_clock_year; 
                // Handling two digit year.
                if (year < 100) year = year > GetTwoDigitYearFromDate(DateTime.Now) ? year + GetCurrentCentury() - 100 : year + GetCurrentCentury();
                return new DateTime(year, real_time_clock_month, real_time_clock_day, real_time_clock_hour, real_time_clock_minute, 0);
            }
            // Stores the full four-digit year, so a value written here reads back unchanged
            // through the getter's year-100-or-more branch. Seconds and anything smaller are
            // dropped.
            set
            {
                real_time_clock_year = value.Year;
                real_time_clock_month = value.Month;
                real_time_clock_day = value.Day;
                real_time_clock_hour = value.Hour;
                real_time_clock_minute = value.Minute;
            }
        }


        /// <summary>
        /// Compare the messages field by field
        /// </summary>
        /// <param name="obj">Other device message</param>
        /// <returns>True is equal, and false otherwise</returns>
        public override bool Equals(object obj)
        {
            // Null never equals and the same reference always does. The exact type check means an
            // instance of a derived type never equals this one, which keeps Equals symmetric.
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            if (obj.GetType() != typeof(AlphaScoutDeviceDataResponse)) return false;
            return Equals((AlphaScoutDeviceDataResponse)obj);
        }

        /// <inheritdoc />
        public bool Equals(AlphaScoutDeviceDataResponse other)
        {
            if (ReferenceEquals(null, other)) return false;
            if (ReferenceEquals(this, other)) return true;
            // Compares all fourteen fields, the enum through object.Equals, and finally the
            // extension objects with the static object.Equals. Two messages with no extension data
            // (both null) can therefore still be equal.
            return other._instrument_id == _instrument_id && other._real_time_clock_day == _real_time_clock_day && other._real_time_clock_month == _real_time_clock_month && other._real_time_clock_year == _real_time_clock_year && other._real_time_clock_hour == _real_time_clock_hour && other._real_time_clock_minute == _real_time_clock_minute && other._serial_id == _serial_id && other._firmware_release == _firmware_release && other._firmware_build == _firmware_build && Equals(other._unit_type, _unit_type) && other._radiomodule_serial_id == _radiomodule_serial_id && other._radiomodule_firmware_release == _radiomodule_firmware_release && other._radiomodule_firmware_build == _radiomodule_firmware_build && other._preferred_basestation_id == _preferred_basestation_id && Equals(other.extensionObject, extensionObject);
        }

        /// <inheritdoc />
        public override int GetHashCode()
        {
            // Unchecked lets the repeated multiply by 397 wrap on overflow instead of throwing in
            // a checked build. The hash reads the same fields Equals compares, so equal messages
            // hash equally. All fields are mutable, so changing a property on an instance used as
            // a dictionary key or held in a hash set makes it unfindable.
            unchecked
            {
                var hashCode = _instrument_id;
                hashCode = (hashCode * 397) ^ _real_time_clock_day;
                hashCode = (hashCode * 397) ^ _real_time_clock_month;
                hashCode = (hashCode * 397) ^ _real_time_clock_year;
                hashCode = (hashCode * 397) ^ _real_time_clock_hour;
                hashCode = (hashCode * 397) ^ _real_time_clock_minute;
                hashCode = (hashCode * 397) ^ _serial_id;
                hashCode = (hashCode * 397) ^ _firmware_release;
                hashCode = (hashCode * 397) ^ _firmware_build;
                hashCode = (hashCode * 397) ^ _unit_type.GetHashCode();
                hashCode = (hashCode * 397) ^ _radiomodule_serial_id;
                hashCode = (hashCode * 397) ^ _radiomodule_firmware_release;
                hashCode = (hashCode * 397) ^ _radiomodule_firmware_build;
                hashCode = (hashCode * 397) ^ _preferred_basestation_id;
                // A missing extension object contributes 0.
                hashCode = (hashCode * 397) ^ (extensionObject != null ? extensionObject.GetHashCode() : 0);
                return hashCode;
            }
        }

        /// <inheritdoc />
        public static bool operator ==(AlphaScoutDeviceDataResponse left, AlphaScoutDeviceDataResponse right)
        {
            // The static object.Equals returns true when both sides are null and false when only
            // one is. Otherwise it calls the virtual Equals(object) above, so the operator never
            // throws on null operands.
            return Equals(left, right);
        }

        /// <inheritdoc />
        public static bool operator !=(AlphaScoutDeviceDataResponse left, AlphaScoutDeviceDataResponse right)
        {
            // Same null handling as ==, negated.
            return !Equals(left, right);
        }

        // Get the two digit year for the parsed date
        private static byte GetTwoDigitYearFromDate(DateTime dateTime)
        {
            // Takes the last two digits of the year, e.g. 2024 gives 24. The result always fits a
            // byte because it lies between 0 and 99.
            return (byte)(dateTime.Year % 100);
        }

        /// <summary>
        ///     Get the current century from today's date
        /// </summary>
        /// <returns>Current century, e.g. 2000 is the result for a date in the year 2010</returns>
        private static int GetCurrentCentury()
        {
            // Subtracts the two-digit part from the current year, e.g. 2024 - 24 = 2000, giving
            // the first year of the current hundred.
            return DateTime.Now.Year - GetTwoDigitYearFromDate(DateTime.Now);
        }

        /// <summary>
        /// The values 0 to 3 are the numbers sent on the wire. LOW, being 0, is the value of a new
        /// instance and also the DefaultValue declared on unit_type.
        /// </summary>
        [global::ProtoBuf.ProtoContractAttribute(Name=@"UnitType")]
        public enum UnitType
        {
            [global::ProtoBuf.ProtoEnumAttribute(Name=@"LOW", Value=0)]
            LOW = 0,
            [global::ProtoBuf.ProtoEnumAttribute(Name=@"MEDIUM", Value=1)]
            MEDIUM = 1,
            [global::ProtoBuf.ProtoEnumAttribute(Name=@"HIGH", Value=2)]
            HIGH = 2,
            [global::ProtoBuf.ProtoEnumAttribute(Name=@"EUROPEAN", Value=3)]
            EUROPEAN = 3,
        }
        
        /// <summary>
        /// Each property maps one backing field to a protobuf field number. TwosComplement encodes
        /// the int as a plain varint, and DefaultValue 0 marks the value protobuf-net treats as the
        /// default for this optional field. The numbers 1 to 14 identify fields on the wire, so
        /// renumbering breaks compatibility with peers using the existing numbers.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, Name=@"instrument_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int instrument_id
        {
            get { return _instrument_id; }
            set { _instrument_id = value; }
        }
        [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name=@"real_time_clock_day", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int real_time_clock_day
        {
            get { return _real_time_clock_day; }
            set { _real_time_clock_day = value; }
        }
        [global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = false, Name=@"real_time_clock_month", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int real_time_clock_month
        {
            get { return _real_time_clock_month; }
            set { _real_time_clock_month = value; }
        }
        [global::ProtoBuf.ProtoMemberAttribute(4, IsRequired = false, Name=@"real_time_clock_year", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int real_time_clock_year
        {
            get { return _real_time_clock_year; }
            set { _real_time_clock_year = value; }
        }
        [global::ProtoBuf.ProtoMemberAttribute(5, IsRequired = false, Name=@"real_time_clock_hour", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int real_time_clock_hour
        {
            get { return _real_time_clock_hour; }
            set { _real_time_clock_hour = value; }
        }
        [global::ProtoBuf.ProtoMemberAttribute(6, IsRequired = false, Name=@"real_time_clock_minute", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int real_time_clock_minute
        {
            get { return _real_time_clock_minute; }
            set { _real_time_clock_minute = value; }
        }
        [global::ProtoBuf.ProtoMemberAttribute(7, IsRequired = false, Name=@"serial_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int serial_id
        {
            get { return _serial_id; }
            set { _serial_id = value; }
        }
        [global::ProtoBuf.ProtoMemberAttribute(8, IsRequired = false, Name=@"firmware_release", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int firmware_release
        {
            get { return _firmware_release; }
            set { _firmware_release = value; }
        }
        [global::ProtoBuf.ProtoMemberAttribute(9, IsRequired = false, Name=@"firmware_build", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int firmware_build
        {
            get { return _firmware_build; }
            set { _firmware_build = value; }
        }
        /// <summary>
        /// Encoded as the enum's integer value, e.g. EUROPEAN goes on the wire as 3.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(10, IsRequired = false, Name=@"unit_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(UnitType.LOW)]
        public AlphaScoutDeviceDataResponse.UnitType unit_type
        {
            get { return _unit_type; }
            set { _unit_type = value; }
        }
        [global::ProtoBuf.ProtoMemberAttribute(11, IsRequired = false, Name=@"radiomodule_serial_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int radiomodule_serial_id
        {
            get { return _radiomodule_serial_id; }
            set { _radiomodule_serial_id = value; }
        }
        [global::ProtoBuf.ProtoMemberAttribute(12, IsRequired = false, Name=@"radiomodule_firmware_release", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int radiomodule_firmware_release
        {
            get { return _radiomodule_firmware_release; }
            set { _radiomodule_firmware_release = value; }
        }
        [global::ProtoBuf.ProtoMemberAttribute(13, IsRequired = false, Name=@"radiomodule_firmware_build", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int radiomodule_firmware_build
        {
            get { return _radiomodule_firmware_build; }
            set { _radiomodule_firmware_build = value; }
        }
        [global::ProtoBuf.ProtoMemberAttribute(14, IsRequired = false, Name=@"preferred_basestation_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int preferred_basestation_id
        {
            get { return _preferred_basestation_id; }
            set { _preferred_basestation_id = value; }
        }
        /// <summary>
        /// Holds unknown or extension fields that protobuf-net keeps for this message. It starts
        /// null and is created only when GetExtensionObject is called with createIfMissing true. It
        /// also takes part in Equals and GetHashCode.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
