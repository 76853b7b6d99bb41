/*
 * Carries the device's settings as a protobuf-net message numbered 1 to 10 on the wire: three
 * flags, a temperature level, three pressure levels and three enum settings. The nested enums
 * assign explicit wire values rather than ordinals, so their integers, not their positions, are
 * what travel. Equals, GetHashCode and the two operators all cover every field plus the extension
 * object, keeping equality and hashing in step.
 */
namespace Elronex.Device.TagWriter.Messages {
    
    
    /// <summary>Compilation of device settings for the core system.</summary>
    [global::ProtoBuf.ProtoContractAttribute(Name=@"AlphaScoutGetSettingsResponse")]
    public class AlphaScoutGetSettingsResponse : global::ProtoBuf.IExtensible, ITagWriterAlphaScoutMessageData
    {
        /// <summary>
        /// Compare the messages field by field
        /// </summary>
        /// <param name="obj">Other device message</param>
        /// <returns>True is equal, and false otherwise</returns>
        public override bool Equals(object obj)
        {
            // Null or a different exact type is never equal. A derived type is rejected so that
            // equality stays symmetric.
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            if (obj.GetType() != typeof(AlphaScoutGetSettingsResponse)) return false;
            return Equals((AlphaScoutGetSettingsResponse)obj);
        }

        /// <inheritdoc />
        public bool Equals(AlphaScoutGetSettingsResponse other)
        {
            if (ReferenceEquals(null, other)) return false;
            if (ReferenceEquals(this, other)) return true;
            // The bool fields compare through bool.Equals and the int levels with ==. The three
            // enums and the extension object go through the static object.Equals, which boxes the
            // enums but compares their values.
            return other._auto_sleep.Equals(_auto_sleep) && other._standard_display.Equals(_standard_display) && other._pairing.Equals(_pairing) && other._temp_level == _temp_level && Equals(other._cylinder_type, _cylinder_type) && other._high_level == _high_level && other._medium_level == _medium_level && other._low_level == _low_level && Equals(other._lasting_time, _lasting_time) && Equals(other._calc_pressure_point, _calc_pressure_point) && Equals(other.extensionObject, extensionObject);
        }

        /// <inheritdoc />
        public override int GetHashCode()
        {
            // Folds the ten fields in declaration order with multiply-by-397 then XOR, wrapping on
            // overflow inside unchecked. A bool hashes as 1 or 0 and an enum as the hash of its
            // underlying value. Changing a property changes the hash, so an instance held in a
            // hashed collection must not be altered.
            unchecked
            {
                var hashCode = _auto_sleep.GetHashCode();
                hashCode = (hashCode * 397) ^ _standard_display.GetHashCode();
                hashCode = (hashCode * 397) ^ _pairing.GetHashCode();
                hashCode = (hashCode * 397) ^ _temp_level;
                hashCode = (hashCode * 397) ^ _cylinder_type.GetHashCode();
                hashCode = (hashCode * 397) ^ _high_level;
                hashCode = (hashCode * 397) ^ _medium_level;
                hashCode = (hashCode * 397) ^ _low_level;
                hashCode = (hashCode * 397) ^ _lasting_time.GetHashCode();
                hashCode = (hashCode * 397) ^ _calc_pressure_point.GetHashCode();
                // A missing extension object contributes 0.
                hashCode = (hashCode * 397) ^ (extensionObject != null ? extensionObject.GetHashCode() : 0);
                return hashCode;
            }
        }

        /// <inheritdoc />
        public static bool operator ==(AlphaScoutGetSettingsResponse left, AlphaScoutGetSettingsResponse right)
        {
            // The static object.Equals gives true for two nulls and false for one null before it
            // calls the virtual Equals.
            return Equals(left, right);
        }

        /// <inheritdoc />
        public static bool operator !=(AlphaScoutGetSettingsResponse left, AlphaScoutGetSettingsResponse right)
        {
            return !Equals(left, right);
        }

        /// <summary>Pressure point used for the calculation</summary>
        [global::ProtoBuf.ProtoContractAttribute(Name=@"CalcPressurePoint")]
        public enum CalcPressurePoint
        {
            
            /// <summary>
            /// The wire values are 0 and 170, not 0 and 1. CalcToZeroPSI, being 0, is the value of
            /// a new instance and the declared DefaultValue.
            /// </summary>
            [global::ProtoBuf.ProtoEnumAttribute(Name=@"CalcToZeroPSI", Value=0)]
            CalcToZeroPSI = 0,
            [global::ProtoBuf.ProtoEnumAttribute(Name=@"CalcToLowPressureSetPoint", Value=170)]
            CalcToLowPressureSetPoint = 170,
        }

        /// <summary>Holds the cylinder type information</summary>
        [global::ProtoBuf.ProtoContractAttribute(Name=@"CylinderType")]
        public enum CylinderType
        {
            
            /// <summary>
            /// The values are 0, 187 and 170, so HP is numerically below MP even though it is
            /// declared after it. Code that compares or orders these must use the values, not the
            /// declaration order.
            /// </summary>
            [global::ProtoBuf.ProtoEnumAttribute(Name=@"LP", Value=0)]
            LP = 0,
            [global::ProtoBuf.ProtoEnumAttribute(Name=@"MP", Value=187)]
            MP = 187,
            [global::ProtoBuf.ProtoEnumAttribute(Name=@"HP", Value=170)]
            HP = 170,
        }

        /// <summary>Possible lasting time values</summary>
        [global::ProtoBuf.ProtoContractAttribute(Name=@"LastingTime")]
        public enum LastingTime
        {
            
            /// <summary>
            /// Delete is 0 and Forever is 170. The lasting-time request declares its own
            /// LastingTime with the same names and values, but the two are distinct types and need
            /// an explicit cast between them.
            /// </summary>
            [global::ProtoBuf.ProtoEnumAttribute(Name=@"Delete", Value=0)]
            Delete = 0,
            [global::ProtoBuf.ProtoEnumAttribute(Name=@"Forever", Value=170)]
            Forever = 170,
        }
        
        /// <summary>
        /// Backing fields read directly by Equals and GetHashCode. A new setting must be added
        /// there as well as given a new ProtoMember number.
        /// </summary>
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
        /// The bool flags use DataFormat.Default, which protobuf encodes as a varint 0 or 1; false
        /// matches the declared default.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, Name=@"auto_sleep", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(default(bool))]
        public bool auto_sleep
        {
            get { return _auto_sleep; }
            set { _auto_sleep = value; }
        }
        
        [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name=@"standard_display", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(default(bool))]
        public bool standard_display
        {
            get { return _standard_display; }
            set { _standard_display = value; }
        }
        
        [global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = false, Name=@"pairing", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(default(bool))]
        public bool pairing
        {
            get { return _pairing; }
            set { _pairing = value; }
        }

        /// <summary>
        /// temp_level and the three levels are plain varint ints defaulting to 0. Any int is
        /// accepted, and this class enforces no range or ordering among the levels.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(4, IsRequired = false, Name=@"temp_level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int temp_level
        {
            get { return _temp_level; }
            set { _temp_level = value; }
        }

        /// <summary>
        /// An enum-typed member is written as its integer value, e.g. HP goes on the wire as 170.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(5, IsRequired = false, Name=@"cylinder_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(CylinderType.LP)]
        public AlphaScoutGetSettingsResponse.CylinderType cylinder_type
        {
            get { return _cylinder_type; }
            set { _cylinder_type = value; }
        }

        [global::ProtoBuf.ProtoMemberAttribute(6, IsRequired = false, Name=@"high_level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int high_level
        {
            get { return _high_level; }
            set { _high_level = value; }
        }

        [global::ProtoBuf.ProtoMemberAttribute(7, IsRequired = false, Name=@"medium_level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int medium_level
        {
            get { return _medium_level; }
            set { _medium_level = value; }
        }

        [global::ProtoBuf.ProtoMemberAttribute(8, IsRequired = false, Name=@"low_level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int low_level
        {
            get { return _low_level; }
            set { _low_level = value; }
        }

        [global::ProtoBuf.ProtoMemberAttribute(9, IsRequired = false, Name=@"lasting_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(LastingTime.Delete)]
        public AlphaScoutGetSettingsResponse.LastingTime lasting_time
        {
            get { return _lasting_time; }
            set { _lasting_time = value; }
        }

        [global::ProtoBuf.ProtoMemberAttribute(10, IsRequired = false, Name=@"calc_pressure_point", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(CalcPressurePoint.CalcToZeroPSI)]
        public AlphaScoutGetSettingsResponse.CalcPressurePoint calc_pressure_point
        {
            get { return _calc_pressure_point; }
            set { _calc_pressure_point = value; }
        }
        /// <summary>
        /// Extension storage that protobuf-net creates lazily when GetExtensionObject is called
        /// with createIfMissing true. It stays null otherwise and is compared in Equals.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
