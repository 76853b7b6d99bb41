/*
 * Represents the settings read request, a protobuf-net contract with no declared fields, so its
 * only possible content is extension data from the wire. Every non-null instance compares equal:
 * Equals(object) filters null and exact type, the typed Equals returns true once other is
 * non-null, and GetHashCode returns 0 for all, so equal objects hash alike. It also exposes
 * PropertyChanged, which can be raised only through OnPropertyChanged.
 */
namespace Elronex.Device.TagWriter.Messages
{
    using System.ComponentModel;
    using System.Diagnostics.CodeAnalysis;
    using ProtoBuf;
    
    [ProtoContract(Name=@"AlphaScoutSettingsRequest")]
    public class AlphaScoutSettingsRequest : IExtensible, ITagWriterAlphaScoutMessageData, INotifyPropertyChanged
    {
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
            
            if (obj.GetType() != typeof (AlphaScoutSettingsRequest))
            {
            	return false;
            }
            
            return Equals((AlphaScoutSettingsRequest) obj);
        }
        
        public bool Equals(AlphaScoutSettingsRequest other)
        {
            if (ReferenceEquals(null, other))
            {
                return false;
            }
            
            if (ReferenceEquals(this, other))
            {
                return true;
            }
            
            // The extension store is not compared, so messages that differ only in unknown fields
            // still compare equal.
            return true;
        }
        
        public override int GetHashCode()
        {
            unchecked
            {
                var hashCode = 0;
                return hashCode;
            }
        }
        
        public static bool operator ==(AlphaScoutSettingsRequest left, AlphaScoutSettingsRequest right)
        {
            return Equals(left, right);
        }
        
        public static bool operator !=(AlphaScoutSettingsRequest left, AlphaScoutSettingsRequest right)
        {
            return !Equals(left, right);
        }
        #endregion
        #region INotifyPropertyChanged Support

        public event global::System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raises PropertyChanged with the given name when at least one handler is attached, and
        /// does nothing when none is.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new global::System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion
        #region Constructors
        public AlphaScoutSettingsRequest()
        {

        }
        #endregion
        IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            { return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing); }
    }
}
