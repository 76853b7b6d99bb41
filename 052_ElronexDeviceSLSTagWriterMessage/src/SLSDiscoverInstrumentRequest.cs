/*
 * An empty protobuf-net message typed as both ISLSMessage and ITWN4Message. With no fields,
 * GetHashCode returns a constant and Equals compares hashes, so all instances are interchangeable.
 * Unknown incoming fields are kept in the extension object.
 */
using ProtoBuf;

namespace Elronex.Device.SLS.TagWriter.Messages
{
    [ProtoContract(Name = @"SLSDiscoverInstrumentRequest")]
    public class SLSDiscoverInstrumentRequest : ISLSMessage, ITWN4Message, IExtensible
    {
        #region ISLSMessage Members
        #endregion
        #region Public Methods
        public bool Equals(SLSDiscoverInstrumentRequest other)
        {
            if (other == null)
            {
                return false;
            }
            if (ReferenceEquals(this, other))
            {
                return true;
            }
            // Compares the two boxed hash codes, which are always 0, so any two non-null instances
            // are equal.
            return Equals(other.GetHashCode(), GetHashCode());
        }

        public override int GetHashCode()
        {
            // No fields, so every instance hashes alike and equals another of its kind.
            return 0;
        }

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
            if (obj.GetType() != typeof(SLSDiscoverInstrumentRequest))
            {
                return false;
            }
            return Equals((SLSDiscoverInstrumentRequest)obj);
        }
        #endregion
        #region Operators

        /// <summary>
        /// Goes through the static object.Equals, which settles null operands before calling the
        /// virtual Equals.
        /// </summary>
        public static bool operator ==(SLSDiscoverInstrumentRequest left, SLSDiscoverInstrumentRequest right)
        {
            return Equals(left, right);
        }

        public static bool operator !=(SLSDiscoverInstrumentRequest left, SLSDiscoverInstrumentRequest right)
        {
            return !Equals(left, right);
        }
        #endregion
        #region Constructors

        public SLSDiscoverInstrumentRequest() {
        }
        #endregion
        #region Properties
        #endregion
        /// <summary>
        /// Holds unknown fields so protobuf-net can write them back out unchanged.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        private IExtension extensionObject;
    }
}
