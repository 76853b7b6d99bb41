/*
 * Carries the self-test reply, an instrument id and an ack value, as a protobuf-net contract with
 * value equality. Equals(object) filters null, identity and exact type, and then the typed Equals
 * compares both ints and the extension store. The operators go through static object.Equals to
 * that same path, and GetHashCode folds the same three values so equal messages hash alike.
 */
namespace Elronex.Device.TagWriter.Messages
{
    using System.ComponentModel;
    using System.Diagnostics.CodeAnalysis;
    using ProtoBuf;
    
    [ProtoContract(Name=@"AlphaScoutSelfTestResponse")]
    public class AlphaScoutSelfTestResponse : IExtensible, ITagWriterAlphaScoutMessageData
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
            
            if (obj.GetType() != typeof (AlphaScoutSelfTestResponse))
            {
            	return false;
            }
            
            return Equals((AlphaScoutSelfTestResponse) obj);
        }
        
        public bool Equals(AlphaScoutSelfTestResponse other)
        {
            if (ReferenceEquals(null, other))
            {
                return false;
            }
            
            if (ReferenceEquals(this, other))
            {
                return true;
            }
            
            return other._instrument_id == this._instrument_id && other._ack == this._ack && Equals(other.extensionObject, this.extensionObject);
        }
        
        public override int GetHashCode()
        {
            // unchecked lets the multiply-and-XOR chain wrap on overflow instead of throwing. With
            // id 1, ack 2 and no extension: 1 * 397 = 397, 397 ^ 2 = 399, 399 * 397 = 158403, and
            // ^ 0 gives 158403.
            unchecked
            {
                var hashCode = this._instrument_id;
                hashCode = (hashCode * 397) ^ this._ack;
                hashCode = (hashCode * 397) ^ (this.extensionObject != null ? this.extensionObject.GetHashCode() : 0);
                return hashCode;
            }
        }
        
        public static bool operator ==(AlphaScoutSelfTestResponse left, AlphaScoutSelfTestResponse right)
        {
            return Equals(left, right);
        }
        
        public static bool operator !=(AlphaScoutSelfTestResponse left, AlphaScoutSelfTestResponse right)
        {
            return !Equals(left, right);
        }
        
        [ProtoMember(1, IsRequired = false, Name=@"instrument_id", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int instrument_id { get { return this._instrument_id; } set { this._instrument_id = value; } }
        
        /// <summary>
        /// Field 2 follows the same optional, zero-default rule as instrument_id, so an ack of 0 is
        /// not written and decodes as 0.
        /// </summary>
        [ProtoMember(2, IsRequired = false, Name=@"ack", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int ack { get { return this._ack; } set { this._ack = value; } }
        
        private int _instrument_id;
        private int _ack;

        private IExtension extensionObject;
        /// <summary>
        /// Storage for wire fields that this contract does not declare; protobuf-net creates it on
        /// demand when createIfMissing is true.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            { return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing); }
    }
}
