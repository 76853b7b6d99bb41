/*
 * Carries the reply to a settings write, an instrument id and an ack value, as a protobuf-net
 * contract. Comparison through Equals(object), and so through == and !=, is by reference, because
 * that override defers to object.Equals. The typed Equals(AlphaScoutSetSettingsResponse) is the
 * method that compares the two ints and the extension store, and GetHashCode hashes those same
 * values.
 */
namespace Elronex.Device.TagWriter.Messages
{
    using System;
    using System.ComponentModel;
    using System.Diagnostics.CodeAnalysis;
    using ProtoBuf;
    
    [ProtoContract(Name=@"AlphaScoutSetSettingsResponse")]
    public class AlphaScoutSetSettingsResponse : IExtensible, ITagWriterAlphaScoutMessageData
    {
        public override bool Equals(object obj)
        {
            return base.Equals(obj);
        }
        #region Equals and GetHashCode implementation
        public bool Equals(AlphaScoutSetSettingsResponse other)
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
        
        /// <summary>
        /// Uses the same multiply-by-397 and XOR fold as the self-test reply, so id 1, ack 2 and no
        /// extension give 158403.
        /// </summary>
        public override int GetHashCode()
        {
            unchecked
            {
                var hashCode = this._instrument_id;
                hashCode = (hashCode * 397) ^ this._ack;
                hashCode = (hashCode * 397) ^ (this.extensionObject != null ? this.extensionObject.GetHashCode() : 0);
                return hashCode;
            }
        }
        
        /// <summary>
        /// Static object.Equals returns true for two nulls and false for one, and otherwise calls
        /// the Equals(object) override. As a result, two distinct instances with equal fields
        /// compare unequal here.
        /// </summary>
        public static bool operator ==(AlphaScoutSetSettingsResponse left, AlphaScoutSetSettingsResponse right)
        {
            return Equals(left, right);
        }
        
        public static bool operator !=(AlphaScoutSetSettingsResponse left, AlphaScoutSetSettingsResponse right)
        {
            return !Equals(left, right);
        }
        #endregion
        #region Constructors
        public AlphaScoutSetSettingsResponse()
        {

        }
        #endregion
        [ProtoMember(1, IsRequired = false, Name=@"instrument_id", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int instrument_id { get { return this._instrument_id; } set { this._instrument_id = value; } }
        
        [ProtoMember(2, IsRequired = false, Name=@"ack", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int ack { get { return this._ack; } set { this._ack = value; } }
        
        #region Private Fields
        private int _instrument_id;
        private int _ack;

        #endregion
        IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            { return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing); }
    }
}
