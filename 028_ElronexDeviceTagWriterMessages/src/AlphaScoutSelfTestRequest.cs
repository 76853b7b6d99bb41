/*
 * Holds the one field of the self-test request, an instrument id, as a protobuf-net contract with
 * value equality. Equals(object) checks null, identity and exact runtime type before calling the
 * typed Equals, which compares the id and the extension store. The == and != operators go through
 * static object.Equals to that same path, and GetHashCode mixes the same two values.
 */
namespace Elronex.Device.TagWriter.Messages
{
    using System.ComponentModel;
    using System.Diagnostics.CodeAnalysis;
    using ProtoBuf;
    
    [ProtoContract(Name=@"AlphaScoutSelfTestRequest")]
    public class AlphaScoutSelfTestRequest : IExtensible, ITagWriterAlphaScoutMessageData
    {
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
            
            if (obj.GetType() != typeof (AlphaScoutSelfTestRequest))
            {
            	return false;
            }
            
            return Equals((AlphaScoutSelfTestRequest) obj);
        }
        
        public bool Equals(AlphaScoutSelfTestRequest other)
        {
            if (ReferenceEquals(null, other))
            {
                return false;
            }
            
            if (ReferenceEquals(this, other))
            {
                return true;
            }
            
            return other._instrument_id == this._instrument_id && Equals(other.extensionObject, this.extensionObject);
        }
        
        public override int GetHashCode()
        {
            // Multiplication binds tighter than XOR, so with id 2 and no extension this is (2 *
            // 397) ^ 0 = 794.
            return this._instrument_id * 397 ^ (this.extensionObject != null ? this.extensionObject.GetHashCode() : 0);
        }
        
        public static bool operator ==(AlphaScoutSelfTestRequest left, AlphaScoutSelfTestRequest right)
        {
            return Equals(left, right);
        }
        
        public static bool operator !=(AlphaScoutSelfTestRequest left, AlphaScoutSelfTestRequest right)
        {
            return !Equals(left, right);
        }
        
        /// <summary>
        /// This is field 1. TwosComplement writes a plain varint, and because the member is
        /// optional with a default of 0, an id of 0 is left off the wire and reads back as 0.
        /// </summary>
        [ProtoMember(1, IsRequired = false, Name=@"instrument_id", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int instrument_id
        {
            get { return this._instrument_id; }
            set { this._instrument_id = value; }
        }

        private int _instrument_id;

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            { return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing); }
    }
}
