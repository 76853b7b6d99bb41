/*
 * An empty protobuf-net message typed as both ISLSMessage and ITWN4Message. GetHashCode always
 * returns 0 and Equals compares hash codes, so any two non-null instances are equal. Unrecognised
 * incoming fields are kept in the extension object.
 */
using ProtoBuf;

namespace Elronex.Device.SLS.TagWriter.Messages
{
    [ProtoContract(Name = @"SLSEventLogRawRequest")]
    public class SLSEventLogRawRequest : ISLSMessage, ITWN4Message, IExtensible
    {
        #region ISLSMessage Members
        #endregion
        #region Public Methods
        public bool Equals(SLSEventLogRawRequest other)
        {
            if (other == null)
            {
                return false;
            }
            if (ReferenceEquals(this, other))
            {
                return true;
            }
            // Both boxed hashes are 0, so the static object.Equals returns true for every non-null
            // pair.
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
            if (obj.GetType() != typeof(SLSEventLogRawRequest))
            {
                return false;
            }
            return Equals((SLSEventLogRawRequest)obj);
        }
        #endregion
        #region Operators

        /// <summary>
        /// The static object.Equals handles null operands and then calls the virtual Equals.
        /// </summary>
        public static bool operator ==(SLSEventLogRawRequest left, SLSEventLogRawRequest right)
        {
            return Equals(left, right);
        }

        public static bool operator !=(SLSEventLogRawRequest left, SLSEventLogRawRequest right)
        {
            return !Equals(left, right);
        }
        #endregion
        #region Constructors

        public SLSEventLogRawRequest() {
        }
        #endregion
        #region Properties
        #endregion
        /// <summary>
        /// protobuf-net keeps unknown fields here so they are not lost on rewrite.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        private IExtension extensionObject;
    }
}
