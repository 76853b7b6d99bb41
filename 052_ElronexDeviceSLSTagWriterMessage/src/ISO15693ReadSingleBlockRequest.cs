/*
 * Asks for one ISO 15693 block by number, sent as a required protobuf-net field. GetHashCode
 * returns the block number itself, and Equals compares those hashes. Two requests are therefore
 * equal exactly when their block numbers match, for example 5 and 5 but not 5 and 6.
 */
using ProtoBuf;


namespace Elronex.Device.SLS.TagWriter.Messages
{
    [ProtoContract(Name = @"ISO15693ReadSingleBlockRequest")]
    public partial class ISO15693ReadSingleBlockRequest : ITWN4Message,  IExtensible
    {
        /// <summary>
        /// Required on the wire, so block 0 is still written; TwosComplement encodes it as a
        /// varint, where a negative number takes ten bytes.
        /// </summary>
        private int _block_number;

        public bool Equals(ISO15693ReadSingleBlockRequest other)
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
            else if (obj.GetType() != typeof(ISO15693ReadSingleBlockRequest))
                return false;
            // Only the exact type reaches this point, so derived instances never compare equal
            // here.
            return Equals((ISO15693ReadSingleBlockRequest)obj);
        }

        public static bool operator ==(ISO15693ReadSingleBlockRequest left, ISO15693ReadSingleBlockRequest right) => object.Equals(left, right);

        public static bool operator !=(ISO15693ReadSingleBlockRequest left, ISO15693ReadSingleBlockRequest right) => !object.Equals(left, right);

        public override int GetHashCode()
        {
            return block_number;
        }
        public ISO15693ReadSingleBlockRequest() { }

        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"block_number", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int block_number
        {
            get { return _block_number; }
            set { _block_number = value; }
        }
        IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing) => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}
