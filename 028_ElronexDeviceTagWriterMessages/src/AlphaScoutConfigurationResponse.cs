/*
 * Holds one reply that carries a device's settings, as a protobuf-net message with twenty optional
 * fields. The fields are a clock split into day, month, year, hour and minute, identifiers,
 * firmware numbers, three flags, four integer levels and four enum settings. protobuf-net reads
 * and writes each public property by its tag number, and each property is backed by a private
 * field. Tags it does not recognise on input are kept in extensionObject through IExtensible.
 * Equals, GetHashCode and the == and != operators all use the same twenty fields plus that
 * extension object, so two equal instances always give equal hash codes.
 */
using System;
using System.ComponentModel;
using Elronex.Device.TagWriter.Extensions;
using ProtoBuf;

// ReSharper disable InconsistentNaming
// ReSharper disable ConvertPropertyToExpressionBody
// ReSharper disable UnusedMember.Global
// ReSharper disable UnusedMember.Global
// ReSharper disable AutoPropertyCanBeMadeGetOnly.Global
// ReSharper disable PropertyCanBeMadeInitOnly.Global
// ReSharper disable RedundantUsingDirective
// ReSharper disable RedundantNameQualifier
namespace Elronex.Device.TagWriter.Messages
{
    [global::ProtoBuf.ProtoContract(Name=@"AlphaScoutConfigurationResponse")]
    public class AlphaScoutConfigurationResponse : ITagWriterAlphaScoutMessageData, ITagWriterAlphaScoutMessage, ITagWriterMessage, global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Each backing field starts at its type's default, 0, false or the enum member with value
        /// 0. A property never written on the wire therefore reads back as that default, and it
        /// can't be told apart from one sent with that value.
        /// </summary>
        private int _instrument_id;
        /// <summary>
        /// The clock parts are kept as separate ints with no range checks, so a value such as a
        /// month of 13 is stored and compared as given.
        /// </summary>
        private int _real_time_clock_day;
        private int _real_time_clock_month;
        private int _real_time_clock_year;
        private int _real_time_clock_hour;
        private int _real_time_clock_minute;
        private int _serial_id;
        private int _firmware_release;
        private int _firmware_build;
        /// <summary>
        /// The enum-typed fields use the nested enums declared below, not the same-named enums in
        /// other message classes.
        /// </summary>
        private UnitType _unit_type;
        private bool _auto_sleep;
        private bool _standard_display;
        private bool _pairing;
        private int _temp_level;
        private CylinderType _cylinder_type;
        private int _high_level;
        private int _medium_level;
        private int _low_level;
        private LastingTime _lasting_time;
        private CalcPressurePoint _calc_pressure_point;

        /// <summary>
        /// Equality by value, used by the operators and by hash-based collections.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null) return false;
            if (ReferenceEquals(this, obj)) return true;
            // The exact-type test means an instance of a derived class never equals an instance of
            // this class, even when every field matches.
            return obj.GetType() == typeof(AlphaScoutConfigurationResponse) && Equals((AlphaScoutConfigurationResponse) obj);
        }

        /// <summary>
        /// Typed overload that does the field-by-field comparison once the object overload has
        /// checked the type.
        /// </summary>
        public bool Equals(AlphaScoutConfigurationResponse other)
        {
            // This goes through the overloaded == operator, which reaches static object.Equals
            // with a null argument and returns false without calling back into this method, so
            // there is no recursion.
            if (other == null) return false;
            if (ReferenceEquals(this, other)) return true;
            // The enums and the extension object go through static object.Equals, which boxes the
            // enums and compares their values. Two messages are therefore equal only if their kept
            // unknown fields also compare equal.
            return other._instrument_id == _instrument_id && other._real_time_clock_day == _real_time_clock_day && other._real_time_clock_month == _real_time_clock_month && other._real_time_clock_year == _real_time_clock_year && other._real_time_clock_hour == _real_time_clock_hour && other._real_time_clock_minute == _real_time_clock_minute && other._serial_id == _serial_id && other._firmware_release == _firmware_release && other._firmware_build == _firmware_build && Equals(other._unit_type, _unit_type) && other._auto_sleep.Equals(_auto_sleep) && other._standard_display.Equals(_standard_display) && other._pairing.Equals(_pairing) && other._temp_level == _temp_level && Equals(other._cylinder_type, _cylinder_type) && other._high_level == _high_level && other._medium_level == _medium_level && other._low_level == _low_level && Equals(other._lasting_time, _lasting_time) && Equals(other._calc_pressure_point, _calc_pressure_point) && Equals(other.extensionObject, extensionObject);
        }

        /// <summary>
        /// Combines the same fields that Equals compares, in declaration order, so a change to the
        /// field list has to be made in both methods.
        /// </summary>
        public override int GetHashCode()
        {
            // With unchecked, the repeated multiply by 397 wraps past int range instead of
            // throwing OverflowException, even in a checked build.
            unchecked
            {
                // Example: instrument_id 1 and real_time_clock_day 2 give (1 * 397) ^ 2 = 399
                // after the second step. Every later step multiplies by 397 again before XOR-ing
                // in the next field.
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
                hashCode = (hashCode * 397) ^ _auto_sleep.GetHashCode();
                hashCode = (hashCode * 397) ^ _standard_display.GetHashCode();
                hashCode = (hashCode * 397) ^ _pairing.GetHashCode();
                hashCode = (hashCode * 397) ^ _temp_level;
                hashCode = (hashCode * 397) ^ _cylinder_type.GetHashCode();
                hashCode = (hashCode * 397) ^ _high_level;
                hashCode = (hashCode * 397) ^ _medium_level;
                hashCode = (hashCode * 397) ^ _low_level;
                hashCode = (hashCode * 397) ^ _lasting_time.GetHashCode();
                hashCode = (hashCode * 397) ^ _calc_pressure_point.GetHashCode();
                // A missing extension object adds 0, so a message with no unknown fields hashes
                // only on its declared fields.
                hashCode = (hashCode * 397) ^ (extensionObject != null ? extensionObject.GetHashCode() : 0);
                return hashCode;
            }
        }

        /// <summary>
        /// The two-argument Equals here is static object.Equals: two nulls give true, one null
        /// gives false, and otherwise it calls the Equals(object) override above.
        /// </summary>
        public static bool operator ==(AlphaScoutConfigurationResponse left, AlphaScoutConfigurationResponse right)
        {
            return Equals(left, right);
        }

        public static bool operator !=(AlphaScoutConfigurationResponse left, AlphaScoutConfigurationResponse right)
        {
            return !Equals(left, right);
        }

        /// <summary>
        /// Enum values map one to one to protobuf wire numbers through ProtoEnum. LOW is 0, so it
        /// is the value a field takes when nothing is sent.
        /// </summary>
        [global::ProtoBuf.ProtoContract(Name=@"UnitType")]
        public enum UnitType
        {
            
            [global::ProtoBuf.ProtoEnum(Name=@"LOW", Value=0)]
            LOW = 0,
            
            [global::ProtoBuf.ProtoEnum(Name=@"MEDIUM", Value=1)]
            MEDIUM = 1,
            
            [global::ProtoBuf.ProtoEnum(Name=@"HIGH", Value=2)]
            HIGH = 2,
            
            [global::ProtoBuf.ProtoEnum(Name=@"EUROPEAN", Value=3)]
            EUROPEAN = 3
        }
  
        /// <summary>
        /// The wire numbers are not in declaration order: LP is 0, MP is 187 and HP is 170. They
        /// have to match exactly what the other side sends and expects.
        /// </summary>
        [global::ProtoBuf.ProtoContract(Name=@"CylinderType")]
        public enum CylinderType
        {
            
            [global::ProtoBuf.ProtoEnum(Name=@"LP", Value=0)]
            LP = 0,
            
            [global::ProtoBuf.ProtoEnum(Name=@"MP", Value=187)]
            MP = 187,
            
            [global::ProtoBuf.ProtoEnum(Name=@"HP", Value=170)]
            HP = 170
        }
  
        /// <summary>
        /// Only the two listed wire numbers, 0 and 170, have names. Delete, at 0, is the default.
        /// </summary>
        [global::ProtoBuf.ProtoContract(Name=@"LastingTime")]
        public enum LastingTime
        {
            
            [global::ProtoBuf.ProtoEnum(Name=@"Delete", Value=0)]
            Delete = 0,
            
            [global::ProtoBuf.ProtoEnum(Name=@"Forever", Value=170)]
            Forever = 170
        }
  
        /// <summary>
        /// CalcToZeroPSI, at 0, is what this field reads as when the value is absent.
        /// </summary>
        [global::ProtoBuf.ProtoContract(Name=@"CalcPressurePoint")]
        public enum CalcPressurePoint
        {
            
            [global::ProtoBuf.ProtoEnum(Name=@"CalcToZeroPSI", Value=0)]
            CalcToZeroPSI = 0,
            
            [global::ProtoBuf.ProtoEnum(Name=@"CalcToLowPressureSetPoint", Value=170)]
            CalcToLowPressureSetPoint = 170
        }

        /// <summary>
        /// The tag number is the field's identity on the wire. Changing or reusing it breaks
        /// exchange with peers built on the current numbering. With IsRequired false and
        /// DefaultValue 0, protobuf-net skips writing a value of 0. TwosComplement writes a plain
        /// varint, so a negative value takes ten bytes.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"instrument_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int instrument_id
        {
            get { return _instrument_id; }
            set { _instrument_id = value; }
        }
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"real_time_clock_day", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int real_time_clock_day
        {
            get { return _real_time_clock_day; }
            set { _real_time_clock_day = value; }
        }

        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"real_time_clock_month", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int real_time_clock_month
        {
            get { return _real_time_clock_month; }
            set { _real_time_clock_month = value; }
        }

        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"real_time_clock_year", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int real_time_clock_year
        {
            get { return _real_time_clock_year; }
            set { _real_time_clock_year = value; }
        }

        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"real_time_clock_hour", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int real_time_clock_hour
        {
            get { return _real_time_clock_hour; }
            set { _real_time_clock_hour = value; }
        }

        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"real_time_clock_minute", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int real_time_clock_minute
        {
            get { return _real_time_clock_minute; }
            set { _real_time_clock_minute = value; }
        }

        [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"serial_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int serial_id
        {
            get { return _serial_id; }
            set { _serial_id = value; }
        }

        [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"firmware_release", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int firmware_release
        {
            get { return _firmware_release; }
            set { _firmware_release = value; }
        }

        [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"firmware_build", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int firmware_build
        {
            get { return _firmware_build; }
            set { _firmware_build = value; }
        }

        /// <summary>
        /// The enum goes out as its ProtoEnum wire number. Since the default is LOW, a unit_type of
        /// LOW is not written at all.
        /// </summary>
        [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"unit_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(UnitType.LOW)]
        public UnitType unit_type
        {
            get { return _unit_type; }
            set { _unit_type = value; }
        }

        /// <summary>
        /// Bools use the default varint encoding, and a false value equals the DefaultValue, so
        /// only true is written.
        /// </summary>
        [global::ProtoBuf.ProtoMember(11, IsRequired = false, Name=@"auto_sleep", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(default(bool))]
        public bool auto_sleep
        {
            get { return _auto_sleep; }
            set { _auto_sleep = value; }
        }

        [global::ProtoBuf.ProtoMember(12, IsRequired = false, Name=@"standard_display", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(default(bool))]
        public bool standard_display
        {
            get { return _standard_display; }
            set { _standard_display = value; }
        }

        [global::ProtoBuf.ProtoMember(13, IsRequired = false, Name=@"pairing", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(default(bool))]
        public bool pairing
        {
            get { return _pairing; }
            set { _pairing = value; }
        }

        [global::ProtoBuf.ProtoMember(14, IsRequired = false, Name=@"temp_level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int temp_level
        {
            get { return _temp_level; }
            set { _temp_level = value; }
        }

        [global::ProtoBuf.ProtoMember(15, IsRequired = false, Name=@"cylinder_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(CylinderType.LP)]
        public CylinderType cylinder_type
        {
            get { return _cylinder_type; }
            set { _cylinder_type = value; }
        }

        /// <summary>
        /// high_level, medium_level and low_level are independent ints. Nothing here enforces any
        /// ordering among them.
        /// </summary>
        [global::ProtoBuf.ProtoMember(16, IsRequired = false, Name=@"high_level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int high_level
        {
            get { return _high_level; }
            set { _high_level = value; }
        }

        [global::ProtoBuf.ProtoMember(17, IsRequired = false, Name=@"medium_level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int medium_level
        {
            get { return _medium_level; }
            set { _medium_level = value; }
        }

        [global::ProtoBuf.ProtoMember(18, IsRequired = false, Name=@"low_level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int low_level
        {
            get { return _low_level; }
            set { _low_level = value; }
        }

        [global::ProtoBuf.ProtoMember(19, IsRequired = false, Name=@"lasting_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(LastingTime.Delete)]
        public LastingTime lasting_time
        {
            get { return _lasting_time; }
            set { _lasting_time = value; }
        }

        /// <summary>
        /// Tag 20 is the highest tag used. Any new field needs a tag that no peer already uses for
        /// something else.
        /// </summary>
        [global::ProtoBuf.ProtoMember(20, IsRequired = false, Name=@"calc_pressure_point", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(CalcPressurePoint.CalcToZeroPSI)]
        public CalcPressurePoint calc_pressure_point
        {
            get { return _calc_pressure_point; }
            set { _calc_pressure_point = value; }
        }

        /// <summary>
        /// This field stays null until protobuf-net finds an unknown tag on input, or until
        /// GetExtensionObject is called with createIfMissing true.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        /// <summary>
        /// Delegates to protobuf-net, which creates the extension object only when it is missing
        /// and asked to. Passing the field by ref lets it store the new instance in place.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}
