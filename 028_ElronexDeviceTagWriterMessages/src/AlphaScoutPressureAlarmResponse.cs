/*
 * The device's reply to the pressure-alarm request, holding an instrument id and an ack integer as
 * protobuf fields 1 and 2. It has the same layout as the lasting-time response but is a separate
 * type. Because Equals requires the exact type, instances of the two never compare equal.
 */
namespace Elronex.Device.TagWriter.Messages {
    
    
    /// <summary>
    /// Sets pressure alarm
    /// </summary>
    [global::ProtoBuf.ProtoContractAttribute(Name=@"AlphaScoutPressureAlarmResponse")]
    public class AlphaScoutPressureAlarmResponse : global::ProtoBuf.IExtensible, ITagWriterAlphaScoutMessageData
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
            if (obj.GetType() != typeof(AlphaScoutPressureAlarmResponse)) return false;
            return Equals((AlphaScoutPressureAlarmResponse)obj);
        }

        /// <inheritdoc />
        public bool Equals(AlphaScoutPressureAlarmResponse other)
        {
            if (ReferenceEquals(null, other)) return false;
            if (ReferenceEquals(this, other)) return true;
            // Both ints are compared with ==, then the extension objects via object.Equals.
            return other._instrument_id == _instrument_id && other._ack == _ack && Equals(other.extensionObject, extensionObject);
        }

        /// <inheritdoc />
        public override int GetHashCode()
        {
            unchecked
            {
                // For example, id 0, ack 5 and no extension give (0 ^ 5) * 397 ^ 0 = 1985.
                // Overflow wraps inside unchecked.
                return ((_instrument_id * 397) ^ _ack) * 397 ^ (extensionObject != null ? extensionObject.GetHashCode() : 0);
            }
        }

        /// <inheritdoc />
        public static bool operator ==(AlphaScoutPressureAlarmResponse left, AlphaScoutPressureAlarmResponse right)
        {
            // The static object.Equals treats two nulls as equal and one null as unequal.
            return Equals(left, right);
        }

        /// <inheritdoc />
        public static bool operator !=(AlphaScoutPressureAlarmResponse left, AlphaScoutPressureAlarmResponse right)
        {
            return !Equals(left, right);
        }
        
        private int _instrument_id;
        private int _ack;
        
        [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, Name=@"instrument_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int instrument_id
        {
            get { return _instrument_id; }
            set { _instrument_id = value; }
        }
        
        /// <summary>
        /// Field 2 as a plain varint, defaulting to 0.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name=@"ack", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int ack
        {
            get { return _ack; }
            set { _ack = value; }
        }
        /// <summary>
        /// Extension storage created lazily by protobuf-net; it takes part in equality and hashing.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
