/*
 * Requests that the device set a lasting time for an instrument, sent as protobuf fields 1
 * (instrument id) and 2 (lasting-time enum). Equality, hashing and the == and != operators compare
 * both fields and the extension object.
 */
namespace Elronex.Device.TagWriter.Messages {
    
    
    /// <summary>
    /// Sets lasting time for the current firefighter
    /// </summary>
    [global::ProtoBuf.ProtoContractAttribute(Name=@"AlphaScoutLastingTimeForFirefighterNameRequest")]
    public class AlphaScoutLastingTimeForFirefighterNameRequest : global::ProtoBuf.IExtensible, ITagWriterAlphaScoutMessageData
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
            if (obj.GetType() != typeof(AlphaScoutLastingTimeForFirefighterNameRequest)) return false;
            return Equals((AlphaScoutLastingTimeForFirefighterNameRequest)obj);
        }

        /// <inheritdoc />
        public bool Equals(AlphaScoutLastingTimeForFirefighterNameRequest other)
        {
            if (ReferenceEquals(null, other)) return false;
            if (ReferenceEquals(this, other)) return true;
            // The enum is compared through object.Equals on its boxed value. Extension objects
            // that are both null count as equal.
            return other._instrument_id == _instrument_id && Equals(other._lasting_time, _lasting_time) && Equals(other.extensionObject, extensionObject);
        }

        /// <inheritdoc />
        public override int GetHashCode()
        {
            unchecked
            {
                // Since * binds tighter than ^, this is ((id * 397) ^ lasting) * 397, then XOR
                // with the extension hash. For example, id 2 with Forever and no extension gives
                // (794 ^ 170) * 397 = 944 * 397 = 374768.
                return ((_instrument_id * 397) ^ _lasting_time.GetHashCode()) * 397 ^ (extensionObject != null ? extensionObject.GetHashCode() : 0);
            }
        }

        /// <inheritdoc />
        public static bool operator ==(AlphaScoutLastingTimeForFirefighterNameRequest left, AlphaScoutLastingTimeForFirefighterNameRequest right)
        {
            // object.Equals returns true for two nulls and false for one null, then defers to the
            // virtual Equals.
            return Equals(left, right);
        }

        /// <inheritdoc />
        public static bool operator !=(AlphaScoutLastingTimeForFirefighterNameRequest left, AlphaScoutLastingTimeForFirefighterNameRequest right)
        {
            return !Equals(left, right);
        }
        
        /// <summary>Possible lasting time values</summary>
        [global::ProtoBuf.ProtoContractAttribute(Name=@"LastingTime")]
        public enum LastingTime
        {
            
            /// <summary>
            /// Delete is 0 and so is the value of a new instance; Forever is sent as 170.
            /// </summary>
            [global::ProtoBuf.ProtoEnumAttribute(Name=@"Delete", Value=0)]
            Delete = 0,
            [global::ProtoBuf.ProtoEnumAttribute(Name=@"Forever", Value=170)]
            Forever = 170,
        }
        
        /// <summary>
        /// Backing fields compared directly by Equals and GetHashCode.
        /// </summary>
        private int _instrument_id;
        private LastingTime _lasting_time;
        
        [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, Name=@"instrument_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int instrument_id
        {
            get { return _instrument_id; }
            set { _instrument_id = value; }
        }
        
        /// <summary>
        /// Encoded as the enum's integer, so Forever goes on the wire as 170.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name=@"lasting_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(LastingTime.Delete)]
        public AlphaScoutLastingTimeForFirefighterNameRequest.LastingTime lasting_time
        {
            get { return _lasting_time; }
            set { _lasting_time = value; }
        }
        /// <summary>
        /// Extension storage created lazily by protobuf-net; it takes part in equality and hashing.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
