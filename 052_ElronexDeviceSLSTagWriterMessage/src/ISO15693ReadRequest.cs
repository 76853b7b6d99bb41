/*
 * Defines an ISO 15693 read request message that carries no fields of its own, only the
 * protobuf-net extension object. Equality rests on GetHashCode, so any two non-null instances of
 * this exact type are equal. The == and != operators follow object.Equals.
 */
using ProtoBuf;


namespace Elronex.Device.SLS.TagWriter.Messages
{
    [ProtoContract(Name = @"ISO15693ReadRequest")]
    public partial class ISO15693ReadRequest : ITWN4Message,  IExtensible
    {
        public bool Equals(ISO15693ReadRequest other)
        {
            // The overloaded == calls object.Equals(other, null), which is true only when other is
            // null; past this test the comparison of 0 with 0 always succeeds.
            if (other == null)
                return false;
            else if (ReferenceEquals(this, other))
                return true;
            else
                return object.Equals(other.GetHashCode(), this.GetHashCode());
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;
            else if (ReferenceEquals(this, obj))
                return true;
            else if (obj.GetType() != typeof(ISO15693ReadRequest))
                return false;
            return Equals((ISO15693ReadRequest)obj);
        }

        public static bool operator ==(ISO15693ReadRequest left, ISO15693ReadRequest right) => object.Equals(left, right);

        public static bool operator !=(ISO15693ReadRequest left, ISO15693ReadRequest right) => !object.Equals(left, right);

        public override int GetHashCode()
        {
            // No fields, so every instance hashes alike and equals another of its kind.
            return 0;
        }

        public ISO15693ReadRequest() { }
        IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing) => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}
