/*
 * Models the settings message sent to the device as optional protobuf-net fields 1 to 16. It holds
 * an instrument id, the sleep, display, pairing, cylinder, lasting-time and pressure-point
 * choices, a temp level, high, medium and low levels, and a real-time clock split into day, month,
 * year, hour and minute. The RealTimeClock property converts between those five ints and a
 * DateTime, widening two-digit years with the two static helpers. Equality is by value over every
 * field plus the extension store, and GetHashCode folds the same set in the same order.
 */
namespace Elronex.Device.TagWriter.Messages
{
    using System;
    using System.ComponentModel;
    using System.Diagnostics.CodeAnalysis;
    using ProtoBuf;
    
    [ProtoContract(Name=@"AlphaScoutSetSettingsRequest")]
    public class AlphaScoutSetSettingsRequest : IExtensible, ITagWriterAlphaScoutMessageData
    {
        /// <summary>
        /// Compares all sixteen stored values and the extension store. It has no null check, so
        /// other must be non-null, which the Equals(object) override guarantees before it casts.
        /// </summary>
        protected bool Equals(AlphaScoutSetSettingsRequest other)
        {
            return _instrument_id == other._instrument_id && _auto_sleep.Equals(other._auto_sleep) && _default_display.Equals(other._default_display) && _pairing.Equals(other._pairing) && _temp_level == other._temp_level && _cylinder_type.Equals(other._cylinder_type) && _high_level == other._high_level && _medium_level == other._medium_level && _low_level == other._low_level && _lasting_time.Equals(other._lasting_time) && _calc_pressure_point.Equals(other._calc_pressure_point) && _real_time_clock_day == other._real_time_clock_day && _real_time_clock_month == other._real_time_clock_month && _real_time_clock_year == other._real_time_clock_year && _real_time_clock_hour == other._real_time_clock_hour && _real_time_clock_minute == other._real_time_clock_minute && Equals(extensionObject, other.extensionObject);
        }

        /// <summary>
        /// Folds the same fields in the same order as Equals, using multiply-by-397 and XOR.
        /// unchecked lets the product wrap instead of throwing, and an absent extension contributes
        /// 0.
        /// </summary>
        public override int GetHashCode()
        {
            unchecked
            {
                var hashCode = _instrument_id;
                hashCode = (hashCode * 397) ^ _auto_sleep.GetHashCode();
                hashCode = (hashCode * 397) ^ _default_display.GetHashCode();
                hashCode = (hashCode * 397) ^ _pairing.GetHashCode();
                hashCode = (hashCode * 397) ^ _temp_level;
                hashCode = (hashCode * 397) ^ _cylinder_type.GetHashCode();
                hashCode = (hashCode * 397) ^ _high_level;
                hashCode = (hashCode * 397) ^ _medium_level;
                hashCode = (hashCode * 397) ^ _low_level;
                hashCode = (hashCode * 397) ^ _lasting_time.GetHashCode();
                hashCode = (hashCode * 397) ^ _calc_pressure_point.GetHashCode();
                hashCode = (hashCode * 397) ^ _real_time_clock_day;
                hashCode = (hashCode * 397) ^ _real_time_clock_month;
                hashCode = (hashCode * 397) ^ _real_time_clock_year;
                hashCode = (hashCode * 397) ^ _real_time_clock_hour;
                hashCode = (hashCode * 397) ^ _real_time_clock_minute;
                hashCode = (hashCode * 397) ^ (extensionObject != null ? extensionObject.GetHashCode() : 0);
                return hashCode;
            }
        }


        /// <summary>
        /// Static object.Equals treats two nulls as equal and one null as unequal; otherwise it
        /// calls the Equals(object) override below.
        /// </summary>
        public static bool operator ==(AlphaScoutSetSettingsRequest left, AlphaScoutSetSettingsRequest right)
        {
            return Equals(left, right);
        }
        
        public static bool operator !=(AlphaScoutSetSettingsRequest left, AlphaScoutSetSettingsRequest right)
        {
            return !Equals(left, right);
        }

        public override bool Equals(object obj)
        {
            // This goes to the field-wise Equals above, so the == and != operators compare values
            // for this type, not references.
            return obj != null && obj.GetType() == GetType() && Equals((AlphaScoutSetSettingsRequest)obj);
        }

        /// <summary>
        /// The getter builds a DateTime from the five clock fields with seconds set to zero. The
        /// setter splits a DateTime back into those fields, storing the full year and dropping the
        /// seconds.
        /// </summary>
        public DateTime RealTimeClock
        {
            get
            {
                var year = real_time_clock_year;
                // Years under 100 are treated as two-digit and placed in a century relative to
                // now. If the current year were 2024, a stored 30 is above 24 and becomes 1900 +
                // 30 = 1930, while 15 or 24 become 2015 or 2024. Years of 100 or more pass through
                // unchanged.
                if (year < 100)
                {
                    var currentTwoDigitYear = GetTwoDigitYearFromDate(DateTime.Now);
                    year += year > currentTwoDigitYear ? (GetCurrentCentury()-100) : GetCurrentCentury();
                }
                // The DateTime constructor throws ArgumentOutOfRangeException when the month, day,
                // hour or minute is out of range, as happens with the all-zero clock fields of a
                // new instance.
                return new DateTime(year, real_time_clock_month, real_time_clock_day, real_time_clock_hour, real_time_clock_minute, 0);
            }
            set
            {
                // The four-digit year is stored, so reading the property back takes the
                // pass-through branch rather than the century guess.
                real_time_clock_year = value.Year;
                real_time_clock_month = value.Month;
                real_time_clock_day = value.Day;
                real_time_clock_hour = value.Hour;
                real_time_clock_minute = value.Minute;
            }
        }

        private static byte GetTwoDigitYearFromDate(DateTime dateTime)
        {
            // The last two digits of the year always give 0 to 99, so it fits a byte.
            return (byte)(dateTime.Year % 100);
        }

        /// <summary>
        /// Subtracting the last two digits leaves the first year of the current century, for
        /// example 2024 - 24 = 2000; the getter subtracts 100 more to get the previous century.
        /// </summary>
        private static int GetCurrentCentury()
        {
            return DateTime.Now.Year - GetTwoDigitYearFromDate(DateTime.Now);
        }

        /// <summary>
        /// Each enum's numbers are written on the wire exactly as given in ProtoEnum. Renaming a
        /// member leaves the message unchanged, but changing a Value changes it.
        /// </summary>
        [ProtoContract(Name=@"AutoSleep")]
        public enum AutoSleep
        {
            
            [ProtoEnum(Name=@"Minutes", Value=85)]
            Minutes = 85,
            
            [ProtoEnum(Name=@"Off", Value=170)]
            Off = 170
        }
        
        [ProtoContract(Name=@"DefaultDisplay")]
        public enum DefaultDisplay
        {
            
            [ProtoEnum(Name=@"CurrentPressure", Value=1)]
            CurrentPressure = 1,
            
            [ProtoEnum(Name=@"RemainingTime", Value=2)]
            RemainingTime = 2
        }
        
        [ProtoContract(Name=@"Pairing")]
        public enum Pairing
        {
            
            [ProtoEnum(Name=@"OpenParing", Value=1)]
            OpenParing = 1,
            
            [ProtoEnum(Name=@"TagRequired", Value=2)]
            TagRequired = 2
        }
        
        /// <summary>
        /// LP is 0, so default(CylinderType), used both for the field and for its DefaultValue, is
        /// LP. In the same way, Delete and CalcToZeroPSI are the defaults of the two enums below.
        /// </summary>
        [ProtoContract(Name=@"CylinderType")]
        public enum CylinderType
        {
            
            [ProtoEnum(Name=@"LP", Value=0)]
            LP = 0,
            
            [ProtoEnum(Name=@"MP", Value=187)]
            MP = 187,
            
            [ProtoEnum(Name=@"HP", Value=170)]
            HP = 170
        }
        
        [ProtoContract(Name=@"LastingTime")]
        public enum LastingTime
        {
            
            [ProtoEnum(Name=@"Delete", Value=0)]
            Delete = 0,
            
            [ProtoEnum(Name=@"Forever", Value=170)]
            Forever = 170
        }
        
        [ProtoContract(Name=@"CalcPressurePoint")]
        public enum CalcPressurePoint
        {
            
            [ProtoEnum(Name=@"CalcToZeroPSI", Value=0)]
            CalcToZeroPSI = 0,
            
            [ProtoEnum(Name=@"CalcToLowPressureSetPoint", Value=170)]
            CalcToLowPressureSetPoint = 170
        }
        
        /// <summary>
        /// Field numbers, not names, identify values on the wire, so they must not be changed or
        /// reused. Every member uses TwosComplement, the plain varint encoding, in which a negative
        /// int takes ten bytes.
        /// </summary>
        [ProtoMember(1, IsRequired = false, Name=@"instrument_id", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int instrument_id
        {
            get { return _instrument_id; }
            set { _instrument_id = value; }
        }

        /// <summary>
        /// Because the member is optional and has a DefaultValue, protobuf-net omits it when it
        /// equals Minutes and leaves the field as it is when the value is absent on read. For that
        /// reason the Minutes initializer on _auto_sleep must match this attribute.
        /// </summary>
        [ProtoMember(2, IsRequired = false, Name=@"auto_sleep", DataFormat = DataFormat.TwosComplement)]
                [DefaultValue(AutoSleep.Minutes)]
        public AutoSleep auto_sleep
        {
            get { return _auto_sleep; }
            set { _auto_sleep = value; }
        }
        [ProtoMember(3, IsRequired = false, Name=@"default_display", DataFormat = DataFormat.TwosComplement)]
                [DefaultValue(DefaultDisplay.CurrentPressure)]
        public DefaultDisplay default_display
        {
            get { return _default_display; }
            set { _default_display = value; }
        }
        [ProtoMember(4, IsRequired = false, Name=@"pairing", DataFormat = DataFormat.TwosComplement)]
                [DefaultValue(Pairing.OpenParing)]
        public Pairing pairing
        {
            get { return _pairing; }
            set { _pairing = value; }
        }
        [ProtoMember(5, IsRequired = false, Name=@"temp_level", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int temp_level
        {
            get { return _temp_level; }
            set { _temp_level = value; }
        }
        [ProtoMember(6, IsRequired = false, Name=@"cylinder_type", DataFormat = DataFormat.TwosComplement)]
                [DefaultValue(default(CylinderType))]
        public CylinderType cylinder_type
        {
            get { return _cylinder_type; }
            set { _cylinder_type = value; }
        }
        [ProtoMember(7, IsRequired = false, Name=@"high_level", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int high_level
        {
            get { return _high_level; }
            set { _high_level = value; }
        }
        [ProtoMember(8, IsRequired = false, Name=@"medium_level", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int medium_level
        {
            get { return _medium_level; }
            set { _medium_level = value; }
        }
        [ProtoMember(9, IsRequired = false, Name=@"low_level", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int low_level
        {
            get { return _low_level; }
            set { _low_level = value; }
        }
        [ProtoMember(10, IsRequired = false, Name=@"lasting_time", DataFormat = DataFormat.TwosComplement)]
                [DefaultValue(default(LastingTime))]
        public LastingTime lasting_time
        {
            get { return _lasting_time; }
            set { _lasting_time = value; }
        }
        [ProtoMember(11, IsRequired = false, Name=@"calc_pressure_point", DataFormat = DataFormat.TwosComplement)]
                [DefaultValue(default(CalcPressurePoint))]
        public CalcPressurePoint calc_pressure_point
        {
            get { return _calc_pressure_point; }
            set { _calc_pressure_point = value; }
        }
        /// <summary>
        /// Fields 12 to 16 hold the clock as separate ints that RealTimeClock reads and writes.
        /// Nothing here checks their ranges until the getter builds a DateTime.
        /// </summary>
        [ProtoMember(12, IsRequired = false, Name=@"real_time_clock_day", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int real_time_clock_day
        {
            get { return _real_time_clock_day; }
            set { _real_time_clock_day = value; }
        }
        [ProtoMember(13, IsRequired = false, Name=@"real_time_clock_month", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int real_time_clock_month
        {
            get { return _real_time_clock_month; }
            set { _real_time_clock_month = value; }
        }
        [ProtoMember(14, IsRequired = false, Name=@"real_time_clock_year", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int real_time_clock_year
        {
            get { return _real_time_clock_year; }
            set { _real_time_clock_year = value; }
        }
        [ProtoMember(15, IsRequired = false, Name=@"real_time_clock_hour", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int real_time_clock_hour
        {
            get { return _real_time_clock_hour; }
            set { _real_time_clock_hour = value; }
        }
        [ProtoMember(16, IsRequired = false, Name=@"real_time_clock_minute", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int real_time_clock_minute
        {
            get { return _real_time_clock_minute; }
            set { _real_time_clock_minute = value; }
        }

        /// <summary>
        /// The initializers mirror each DefaultValue attribute. An instance that protobuf-net fills
        /// from a message that omits a field therefore holds the same default the sender assumed.
        /// </summary>
        private int _instrument_id;
        private AutoSleep _auto_sleep = AutoSleep.Minutes;
        private DefaultDisplay _default_display = DefaultDisplay.CurrentPressure;
        private Pairing _pairing = Pairing.OpenParing;
        private int _temp_level;
        private CylinderType _cylinder_type = default(CylinderType);
        private int _high_level;
        private int _medium_level;
        private int _low_level;
        private LastingTime _lasting_time = default(LastingTime);
        private CalcPressurePoint _calc_pressure_point = default(CalcPressurePoint);
        private int _real_time_clock_day;
        private int _real_time_clock_month;
        private int _real_time_clock_year;
        private int _real_time_clock_hour;
        private int _real_time_clock_minute;
        /// <summary>
        /// Holds wire fields not declared in this contract. Equals and GetHashCode include it, so
        /// two messages with otherwise equal settings differ if only one of them carried unknown
        /// fields.
        /// </summary>
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            { return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing); }
    }
}
