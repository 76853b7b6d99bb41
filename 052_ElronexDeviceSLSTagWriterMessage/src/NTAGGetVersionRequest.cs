/*
 * A protobuf-net message with no fields, typed only as an ITWN4Message. Its content is whatever
 * unknown fields land in the extension object. GetHashCode is constant and Equals compares hash
 * codes, so every pair of non-null instances is equal.
 */
using ProtoBuf;

namespace Elronex.Device.SLS.TagWriter.Messages
{
    [ProtoContract(Name = @"NTAGGetVersionRequest")]
    public class NTAGGetVersionRequest : ITWN4Message, IExtensible
    {
        #region Public Methods
        public bool Equals(NTAGGetVersionRequest other)
        {
            if (other == null)
            {
                return false;
            }
            if (ReferenceEquals(this, other))
            {
                return true;
            }
            // Compares the boxed hash codes through the static object.Equals. Both are 0, so the
            // result is true.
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
            if (obj.GetType() != typeof(NTAGGetVersionRequest))
            {
                return false;
            }
            return Equals((NTAGGetVersionRequest)obj);
        }
        #endregion
        #region Operators

        /// <summary>
        /// The static object.Equals treats two nulls as equal and one null as unequal, then defers
        /// to the virtual Equals.
        /// </summary>
        public static bool operator ==(NTAGGetVersionRequest left, NTAGGetVersionRequest right)
        {
            return Equals(left, right);
        }

        public static bool operator !=(NTAGGetVersionRequest left, NTAGGetVersionRequest right)
        {
            return !Equals(left, right);
        }
        #endregion
        #region Constructors

        public NTAGGetVersionRequest() {
        }
        #endregion
        #region Properties
        #endregion
        /// <summary>
        /// protobuf-net stores unrecognised fields here, creating the holder only when asked.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        private IExtension extensionObject;
    }
}
