/*
 * Defines a protobuf-net message with no fields, so on the wire only its type carries meaning.
 * Fields that the contract does not declare, met while deserializing, are kept in extensionObject
 * so they can be written back out. Equality compares hash codes, and those are fixed at zero, so
 * any two instances of exactly this type compare equal.
 */
using ProtoBuf;

namespace Elronex.Device.SLS.TagWriter.Messages
{
    [ProtoContract(Name = "ISO15693GetSystemInformationRequest")]
    public class ISO15693GetSystemInformationRequest : ITWN4Message, global::ProtoBuf.IExtensible
    {
        #region Equals, hashcode, equal operator

        private global::ProtoBuf.IExtension extensionObject;
        /// <summary>
        /// protobuf-net calls this explicit member to reach the store for undeclared fields. The
        /// store is created on demand only when createIfMissing is true.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }

        public bool Equals(ISO15693GetSystemInformationRequest other)
        {
            if (other == null) {
                return false;
            }
            if ((object)this == other) {
                return true;
            }
            // Compares the two hash codes as boxed ints; for instances of this type both are zero,
            // so this returns true.
            return Equals(other.GetHashCode(), GetHashCode());
        }

        public override int GetHashCode()
        {
            // No fields, so every instance hashes alike and equals another of its kind.
            return 0;
        }

        public override bool Equals(object obj)
        {
            if (obj == null) {
                return false;
            }
            if (this == obj) {
                return true;
            }
            if (obj.GetType() != typeof(ISO15693GetSystemInformationRequest)) {
                return false;
            }
            return Equals((ISO15693GetSystemInformationRequest)obj);
        }

        public static bool operator ==(ISO15693GetSystemInformationRequest left, ISO15693GetSystemInformationRequest right)
        {
            // Static object.Equals handles two nulls, a single null and the same reference first,
            // and otherwise calls the Equals(object) override.
            return Equals(left, right);
        }

        public static bool operator !=(ISO15693GetSystemInformationRequest left, ISO15693GetSystemInformationRequest right)
        {
            return !Equals(left, right);
        }

        #endregion
    }
}
