/*
 * Asks to write one ISO 15693 block, carrying the required block number and block bytes as
 * protobuf-net fields. Equals compares the number and the ToHex text of both byte arrays, so
 * arrays with the same bytes match even when they are separate objects. GetHashCode builds one
 * string from the same two values, so equal requests hash alike.
 */
using Elronex.Library.Extensions;
using ProtoBuf;
using System;


namespace Elronex.Device.SLS.TagWriter.Messages
{
    [ProtoContract(Name = @"ISO15693WriteSingleBlockRequest")]
    public partial class ISO15693WriteSingleBlockRequest : ITWN4Message,  IExtensible
    {
        /// <summary>
        /// Sent as a TwosComplement varint, where a negative block number takes ten bytes.
        /// </summary>
        private int _block_number;
        private byte[] _block_data;

        /// <summary>
        /// Equality compares block number and block data.
        /// </summary>
        public bool Equals(ISO15693WriteSingleBlockRequest other)
        {
            // string.Equals is static and accepts nulls, so it compares whatever text ToHex
            // returns for each side.
            if (other == null)
                return false;
            else if (ReferenceEquals(this, other))
                return true;
            else
                return other.block_number == this.block_number && string.Equals(other.block_data.ToHex(), this.block_data.ToHex());
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;
            else if (ReferenceEquals(this, obj))
                return true;
            else if (obj.GetType() != typeof(ISO15693WriteSingleBlockRequest))
                return false;
            return Equals((ISO15693WriteSingleBlockRequest)obj);
        }

        public static bool operator ==(ISO15693WriteSingleBlockRequest left, ISO15693WriteSingleBlockRequest right) => object.Equals(left, right);

        public static bool operator !=(ISO15693WriteSingleBlockRequest left, ISO15693WriteSingleBlockRequest right) => !object.Equals(left, right);

        public override int GetHashCode()
        {
            // The string is the decimal text of block_number followed at once by the ToHex text;
            // for example, block 7 gives "7" and then the hex text of the data.
            System.Text.StringBuilder s = new System.Text.StringBuilder();
            s.Append(block_number);
            s.Append(block_data.ToHex());
            return s.ToString().GetHashCode();
        }

        public ISO15693WriteSingleBlockRequest() { }

        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"block_number", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int block_number
        {
            get { return _block_number; }
            set { _block_number = value; }
        }

        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"block_data", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public byte[] block_data
        {
            get { return _block_data; }
            set { _block_data = value; }
        }
        IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing) => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}
