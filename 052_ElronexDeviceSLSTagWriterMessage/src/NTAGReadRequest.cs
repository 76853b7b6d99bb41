/*
 * Asks an NTAG tag for the page at the given number, sent as a required protobuf-net field.
 * GetHashCode returns the page number itself, and Equals compares those hashes. Two requests are
 * therefore equal exactly when their pages match, for example page 4 with page 4.
 */
using ProtoBuf;
using System;


namespace Elronex.Device.SLS.TagWriter.Messages
{
    [ProtoContract(Name = @"NTAGReadRequest")]
    public partial class NTAGReadRequest : ITWN4Message,  IExtensible
    {
        /// <summary>
        /// Required, so page 0 is still written; as a TwosComplement varint, a negative page takes
        /// ten bytes.
        /// </summary>
        private int _page;

        public bool Equals(NTAGReadRequest other)
        {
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
            else if (obj.GetType() != typeof(NTAGReadRequest))
                return false;
            // Only the exact type gets here; a derived instance was already rejected.
            return Equals((NTAGReadRequest)obj);
        }

        public override int GetHashCode()
        {
            return page;
        }

        public static bool operator ==(NTAGReadRequest left, NTAGReadRequest right) => object.Equals(left, right);

        public static bool operator !=(NTAGReadRequest left, NTAGReadRequest right) => !object.Equals(left, right);

        public NTAGReadRequest() { }

        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"page", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int page
        {
            get { return _page; }
            set { _page = value; }
        }
        IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing) => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}
