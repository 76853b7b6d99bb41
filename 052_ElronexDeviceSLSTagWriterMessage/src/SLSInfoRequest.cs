/*
 * Defines a fieldless protobuf-net request type that also implements ISLSMessage, so on the wire
 * it is nothing but its type. Fields it does not declare are kept in extensionObject while
 * deserializing. Any two instances of exactly this type compare equal, because equality compares
 * hash codes that are fixed at zero.
 */
using ProtoBuf;

namespace Elronex.Device.SLS.TagWriter.Messages
{
    [ProtoContract(Name = "SLSInfoRequest")]
    public class SLSInfoRequest : ISLSMessage, ITWN4Message, global::ProtoBuf.IExtensible
    {
        #region Equals, hashcode, equal operator

        private global::ProtoBuf.IExtension extensionObject;
        /// <summary>
        /// protobuf-net reaches the store for undeclared fields through this explicit member. The
        /// store is created only when createIfMissing is true.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }

        public bool Equals(SLSInfoRequest other)
        {
            if (other == null) {
                return false;
            }
            if ((object)this == other) {
                return true;
            }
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
            // The runtime type must match exactly, so a derived instance is rejected here before
            // the hash comparison.
            if (obj.GetType() != typeof(SLSInfoRequest)) {
                return false;
            }
            return Equals((SLSInfoRequest)obj);
        }

        public static bool operator ==(SLSInfoRequest left, SLSInfoRequest right)
        {
            // Static object.Equals returns true for two nulls and false for a single null;
            // otherwise it defers to the Equals(object) override.
            return Equals(left, right);
        }

        public static bool operator !=(SLSInfoRequest left, SLSInfoRequest right)
        {
            return !Equals(left, right);
        }

        #endregion
    }
}
