/*
 * Models the device's settings reply as optional protobuf-net fields 1 to 10: an instrument id, a
 * real-time clock split into five ints, a serial id, firmware release and build, and a unit type.
 * Every property setter stores the value and then raises PropertyChanged with the property's wire
 * name, even when the value is unchanged. RealTimeClock converts the clock fields to and from a
 * DateTime using the two static year helpers. Equality is by value over all ten fields and the
 * extension store.
 */
namespace Elronex.Device.TagWriter.Messages
{
    using System;
    using System.ComponentModel;
    using System.Diagnostics.CodeAnalysis;
    using ProtoBuf;
    
    [ProtoContract(Name=@"AlphaScoutSettingsResponse")]
    public class AlphaScoutSettingsResponse : IExtensible, ITagWriterAlphaScoutMessageData, INotifyPropertyChanged
    {
        /// <summary>
        /// Backing fields for the protobuf members. They start at 0, with _unit_type at LOW,
        /// matching each DefaultValue so that omitted fields decode to the same values.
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

        #region Properties
        /// <summary>
        /// Reads build a DateTime from the five clock properties with seconds set to zero. Writes
        /// go through those properties, so one assignment raises five PropertyChanged events, for
        /// year, month, day, hour and minute in that order, and none named RealTimeClock.
        /// </summary>
        public DateTime RealTimeClock
        {
            get
            {
                var year = real_time_clock_year;
                // A year below 100 is taken as two-digit. With a current year of 2024, 30 exceeds
                // 24 and maps to 1930, while any value of 24 or below maps into 2000 to 2024.
                // Larger years are used as stored.
                if (year < 100)
                {
                    var currentTwoDigitYear = GetTwoDigitYearFromDate(DateTime.Now);
                    year += year > currentTwoDigitYear ? (GetCurrentCentury()-100) : GetCurrentCentury();
                }
                // The DateTime constructor throws ArgumentOutOfRangeException if any part is out
                // of range, such as a month or day of 0 on a reply that left those fields out.
                return new DateTime(year, real_time_clock_month, real_time_clock_day, real_time_clock_hour, real_time_clock_minute, 0);
            }
            set
            {
                real_time_clock_year = value.Year;
                real_time_clock_month = value.Month;
                real_time_clock_day = value.Day;
                real_time_clock_hour = value.Hour;
                real_time_clock_minute = value.Minute;
            }
        }
        #endregion
        #region Equals and GetHashCode implementation
        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }
            
            if (ReferenceEquals(this, obj))
            {
                return true;
            }
            
            if (obj.GetType() != typeof (AlphaScoutSettingsResponse))
            {
            	return false;
            }
            
            return Equals((AlphaScoutSettingsResponse) obj);
        }
        
        /// <summary>
        /// Compares the id, the five clock ints, the serial id, both firmware numbers, the unit
        /// type through boxed object.Equals, and the extension store. It ignores PropertyChanged
        /// subscribers.
        /// </summary>
        public bool Equals(AlphaScoutSettingsResponse other)
        {
            if (ReferenceEquals(null, other))
            {
                return false;
            }
            
            if (ReferenceEquals(this, other))
            {
                return true;
            }
            
            return other._instrument_id == this._instrument_id && other._real_time_clock_day.Equals(this._real_time_clock_day) && other._real_time_clock_month.Equals(this._real_time_clock_month) && other._real_time_clock_year.Equals(this._real_time_clock_year) && other._real_time_clock_hour.Equals(this._real_time_clock_hour) && other._real_time_clock_minute.Equals(this._real_time_clock_minute) && other._serial_id == this._serial_id && other._firmware_release == this._firmware_release && other._firmware_build == this._firmware_build && Equals(other._unit_type, this._unit_type) && Equals(other.extensionObject, this.extensionObject);
        }
        
        /// <summary>
        /// Mixes the same eleven values in the same order with multiply-by-397 and XOR under
        /// unchecked, so equal replies hash alike.
        /// </summary>
        public override int GetHashCode()
        {
            unchecked
            {
                var hashCode = this._instrument_id;
                hashCode = (hashCode * 397) ^ this._real_time_clock_day.GetHashCode();
                hashCode = (hashCode * 397) ^ this._real_time_clock_month.GetHashCode();
                hashCode = (hashCode * 397) ^ this._real_time_clock_year.GetHashCode();
                hashCode = (hashCode * 397) ^ this._real_time_clock_hour.GetHashCode();
                hashCode = (hashCode * 397) ^ this._real_time_clock_minute.GetHashCode();
                hashCode = (hashCode * 397) ^ this._serial_id;
                hashCode = (hashCode * 397) ^ this._firmware_release;
                hashCode = (hashCode * 397) ^ this._firmware_build;
                hashCode = (hashCode * 397) ^ this._unit_type.GetHashCode();
                hashCode = (hashCode * 397) ^ (this.extensionObject != null ? this.extensionObject.GetHashCode() : 0);
                return hashCode;
            }
        }
        
        /// <summary>
        /// Static object.Equals treats two nulls as equal and one null as unequal before calling
        /// the Equals(object) override, which requires the exact type AlphaScoutSettingsResponse.
        /// </summary>
        public static bool operator ==(AlphaScoutSettingsResponse left, AlphaScoutSettingsResponse right)
        {
            return Equals(left, right);
        }
        
        public static bool operator !=(AlphaScoutSettingsResponse left, AlphaScoutSettingsResponse right)
        {
            return !Equals(left, right);
        }
        #endregion
        #region Constructors
        public AlphaScoutSettingsResponse()
        {

        }
        #endregion
        /// <summary>
        /// Returns the year modulo 100, which is between 0 and 99 for any DateTime year and so fits
        /// in a byte.
        /// </summary>
        private static byte GetTwoDigitYearFromDate(DateTime dateTime)
        {
            return (byte)(dateTime.Year % 100);
        }

        /// <summary>
        /// Drops the last two digits of the current year to get the first year of the century, for
        /// example 2024 - 24 = 2000.
        /// </summary>
        private static int GetCurrentCentury()
        {
            return DateTime.Now.Year - GetTwoDigitYearFromDate(DateTime.Now);
        }

        /// <summary>
        /// The ProtoEnum values are the integers sent on the wire, so a Value must not change. LOW
        /// is 0 and is therefore the default for unit_type.
        /// </summary>
        [ProtoContract(Name=@"UnitType")]
        public enum UnitType
        {
            
            [ProtoEnum(Name=@"LOW", Value=0)]
            LOW = 0,
            
            [ProtoEnum(Name=@"MEDIUM", Value=1)]
            MEDIUM = 1,
            
            [ProtoEnum(Name=@"HIGH", Value=2)]
            HIGH = 2,
            
            [ProtoEnum(Name=@"EUROPEAN", Value=3)]
            EUROPEAN = 3
        }
        
        /// <summary>
        /// Each setter assigns the value before raising PropertyChanged, so a handler that reads
        /// the property sees the new value.
        /// </summary>
        [ProtoMember(1, IsRequired = false, Name=@"instrument_id", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int instrument_id
        {
            get { return this._instrument_id; }
            set
            {
                this._instrument_id = value;
                this.OnPropertyChanged("instrument_id");
            }
        }
        
        [ProtoMember(2, IsRequired = false, Name=@"real_time_clock_day", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int real_time_clock_day
        {
            get { return this._real_time_clock_day; }
            set
            {
                this._real_time_clock_day = value;
                this.OnPropertyChanged("real_time_clock_day");
            }
        }
        
        [ProtoMember(3, IsRequired = false, Name=@"real_time_clock_month", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int real_time_clock_month
        {
            get { return this._real_time_clock_month; }
            set
            {
                this._real_time_clock_month = value;
                this.OnPropertyChanged("real_time_clock_month");
            }
        }
        
        [ProtoMember(4, IsRequired = false, Name=@"real_time_clock_year", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int real_time_clock_year
        {
            get { return this._real_time_clock_year; }
            set
            {
                this._real_time_clock_year = value;
                this.OnPropertyChanged("real_time_clock_year");
            }
        }
        
        [ProtoMember(5, IsRequired = false, Name=@"real_time_clock_hour", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int real_time_clock_hour
        {
            get { return this._real_time_clock_hour; }
            set
            {
                this._real_time_clock_hour = value;
                this.OnPropertyChanged("real_time_clock_hour");
            }
        }
        
        [ProtoMember(6, IsRequired = false, Name=@"real_time_clock_minute", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int real_time_clock_minute
        {
            get { return this._real_time_clock_minute; }
            set
            {
                this._real_time_clock_minute = value;
                this.OnPropertyChanged("real_time_clock_minute");
            }
        }
        
        [ProtoMember(7, IsRequired = false, Name=@"serial_id", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int serial_id
        {
            get { return this._serial_id; }
            set
            {
                this._serial_id = value;
                this.OnPropertyChanged("serial_id");
            }
        }
        
        [ProtoMember(8, IsRequired = false, Name=@"firmware_release", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int firmware_release
        {
            get { return this._firmware_release; }
            set
            {
                this._firmware_release = value;
                this.OnPropertyChanged("firmware_release");
            }
        }
        
        [ProtoMember(9, IsRequired = false, Name=@"firmware_build", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int firmware_build
        {
            get { return this._firmware_build; }
            set
            {
                this._firmware_build = value;
                this.OnPropertyChanged("firmware_build");
            }
        }
        
        /// <summary>
        /// Enums also use TwosComplement varints. A unit_type of LOW equals the default and is left
        /// out of the encoded message.
        /// </summary>
        [ProtoMember(10, IsRequired = false, Name=@"unit_type", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(UnitType))]
        public UnitType unit_type
        {
            get { return this._unit_type; }
            set
            {
                this._unit_type = value;
                this.OnPropertyChanged("unit_type");
            }
        }

        public event global::System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Invokes PropertyChanged only when a handler is attached, passing this instance and the
        /// given name.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new global::System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Holds wire fields not declared here, which protobuf-net creates on demand through
        /// GetExtensionObject when createIfMissing is set. Equals and GetHashCode both include it.
        /// </summary>
        IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            { return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing); }
    }
}
