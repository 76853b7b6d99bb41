/*
 * Request that sets the device's three pressure alarm levels for one instrument, sent as protobuf
 * fields 1 to 4. The levels are plain ints, and this class enforces no range or ordering on them.
 * Equals, GetHashCode and the operators use all four fields plus the extension object.
 */
namespace Elronex.Device.TagWriter.Messages {
    
    
    /// <summary>
    /// Sets pressure alarm
    /// </summary>
    [global::ProtoBuf.ProtoContractAttribute(Name=@"AlphaScoutPressureAlarmRequest")]
    public class AlphaScoutPressureAlarmRequest : global::ProtoBuf.IExtensible, ITagWriterAlphaScoutMessageData
    {
        /// <summary>
        /// Compare the messages field by field
        /// </summary>
        /// <param name="obj">Other device message</param>
        /// <returns>True is equal, and false otherwise</returns>
        public override bool Equals(object obj)
        {
            // An exact type match is required, so derived instances never compare equal.
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            if (obj.GetType() != typeof(AlphaScoutPressureAlarmRequest)) return false;
            return Equals((AlphaScoutPressureAlarmRequest)obj);
        }

        /// <inheritdoc />
        public bool Equals(AlphaScoutPressureAlarmRequest other)
        {
            if (ReferenceEquals(null, other)) return false;
            if (ReferenceEquals(this, other)) return true;
            // All four ints are compared with ==, and the extension objects through object.Equals.
            return other._instrument_id == _instrument_id && other._high_level == _high_level && other._medium_level == _medium_level && other._low_level == _low_level && Equals(other.extensionObject, extensionObject);
        }

        /// <inheritdoc />
        public override int GetHashCode()
        {
            unchecked
            {
                // Folds the fields left to right, since * binds tighter than ^, so each step is
                // (previous * 397) ^ next. For example, id 0 with levels 1, 2 and 3 and no
                // extension gives 1, then 399, then 158400, then 62884800.
                return ((((_instrument_id * 397) ^ _high_level) * 397 ^ _medium_level) * 397 ^ _low_level) * 397 ^ (extensionObject != null ? extensionObject.GetHashCode() : 0);
            }
        }

        /// <inheritdoc />
        public static bool operator ==(AlphaScoutPressureAlarmRequest left, AlphaScoutPressureAlarmRequest right)
        {
            // object.Equals returns true for two nulls and false for one null before calling the
            // virtual Equals.
            return Equals(left, right);
        }

        /// <inheritdoc />
        public static bool operator !=(AlphaScoutPressureAlarmRequest left, AlphaScoutPressureAlarmRequest right)
        {
            return !Equals(left, right);
        }
        
        /// <summary>
        /// Backing fields that equality and the hash code read directly; a new field must be added
        /// to both.
        /// </summary>
        private int _instrument_id;
        private int _high_level;
        private int _medium_level;
        private int _low_level;
        
        [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, Name=@"instrument_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int instrument_id
        {
            get { return _instrument_id; }
            set { _instrument_id = value; }
        }
        
        /// <summary>
        /// The three levels are fields 2 to 4, each a plain varint int defaulting to 0.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name=@"high_level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int high_level
        {
            get { return _high_level; }
            set { _high_level = value; }
        }
        
        [global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = false, Name=@"medium_level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int medium_level
        {
            get { return _medium_level; }
            set { _medium_level = value; }
        }
        
        [global::ProtoBuf.ProtoMemberAttribute(4, IsRequired = false, Name=@"low_level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int low_level
        {
            get { return _low_level; }
            set { _low_level = value; }
        }
        /// <summary>
        /// Extension storage created lazily by protobuf-net and compared in Equals.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
