/*
 * A protobuf-net message with no fields of its own, typed as both an IM1Message and an
 * ITWN4Message. Its only wire content is whatever unknown fields protobuf-net keeps in the
 * extension object. GetHashCode is constant and Equals compares hash codes, so any two non-null
 * instances are equal.
 */
using ProtoBuf;

namespace Elronex.Device.SLS.TagWriter.Messages
{
    [ProtoContract(Name = @"M1TagConfigurationReadRequest")]
    public class M1TagConfigurationReadRequest : IM1Message, ITWN4Message, IExtensible
    {
        #region IM1Message Members
        #endregion
        #region Public Methods
        public bool Equals(M1TagConfigurationReadRequest other)
        {
            if (other == null)
            {
                return false;
            }
            if (ReferenceEquals(this, other))
            {
                return true;
            }
            // Compares the two boxed hash codes through the static object.Equals. Since both
            // hashes are always 0, this returns true for every non-null pair.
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
            if (obj.GetType() != typeof(M1TagConfigurationReadRequest))
            {
                return false;
            }
            return Equals((M1TagConfigurationReadRequest)obj);
        }
        #endregion
        #region Operators

        /// <summary>
        /// The static object.Equals returns true for two nulls and false when only one side is
        /// null. Otherwise it calls the virtual Equals, so the operators never throw on null
        /// operands.
        /// </summary>
        public static bool operator ==(M1TagConfigurationReadRequest left, M1TagConfigurationReadRequest right)
        {
            return Equals(left, right);
        }

        public static bool operator !=(M1TagConfigurationReadRequest left, M1TagConfigurationReadRequest right)
        {
            return !Equals(left, right);
        }
        #endregion
        #region Constructors

        public M1TagConfigurationReadRequest() {
        }
        #endregion
        #region Properties
        #endregion
        /// <summary>
        /// protobuf-net creates this holder only when asked and keeps unrecognised fields in it, so
        /// they survive being read and written again.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        private IExtension extensionObject;
    }
}
