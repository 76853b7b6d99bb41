/*
 * Requests a device's settings, carrying only an instrument id as protobuf field 1. Equals,
 * GetHashCode and the == and != operators compare that id together with the protobuf extension
 * object.
 */
namespace Elronex.Device.TagWriter.Messages {
    
    
    /// <summary>Get settings request.</summary>
    [global::ProtoBuf.ProtoContractAttribute(Name=@"AlphaScoutGetSettingsRequest")]
    public class AlphaScoutGetSettingsRequest : global::ProtoBuf.IExtensible, ITagWriterAlphaScoutMessageData
    {
        /// <summary>
        /// Compare the messages field by field
        /// </summary>
        /// <param name="obj">Other device message</param>
        /// <returns>True is equal, and false otherwise</returns>
        public override bool Equals(object obj)
        {
            // The exact type check keeps a derived instance from equalling this one; the typed
            // overload then compares the fields.
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            if (obj.GetType() != typeof(AlphaScoutGetSettingsRequest)) return false;
            return Equals((AlphaScoutGetSettingsRequest)obj);
        }

        /// <inheritdoc />
        public bool Equals(AlphaScoutGetSettingsRequest other)
        {
            if (ReferenceEquals(null, other)) return false;
            if (ReferenceEquals(this, other)) return true;
            // Compares the id, then the extension objects via object.Equals, so two requests with
            // the same id and no extension data are equal.
            return other._instrument_id == _instrument_id && Equals(other.extensionObject, extensionObject);
        }

        /// <inheritdoc />
        public override int GetHashCode()
        {
            unchecked
            {
                // Unchecked lets id * 397 wrap. For example, id 1 with no extension gives 397 ^ 0
                // = 397.
                return (_instrument_id * 397) ^ (extensionObject != null ? extensionObject.GetHashCode() : 0);
            }
        }

        /// <inheritdoc />
        public static bool operator ==(AlphaScoutGetSettingsRequest left, AlphaScoutGetSettingsRequest right)
        {
            // object.Equals handles null operands: both null gives true, and one null gives false.
            return Equals(left, right);
        }

        /// <inheritdoc />
        public static bool operator !=(AlphaScoutGetSettingsRequest left, AlphaScoutGetSettingsRequest right)
        {
            return !Equals(left, right);
        }
  
        private int _instrument_id;
        
        /// <summary>
        /// Field number 1, encoded as a plain varint; a value of 0 matches the declared default.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, Name=@"instrument_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int instrument_id
        {
            get { return _instrument_id; }
            set { _instrument_id = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
