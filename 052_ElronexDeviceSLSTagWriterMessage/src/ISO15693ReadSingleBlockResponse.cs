/*
 * Returns the outcome of reading one ISO 15693 block: a required success flag and the optional
 * block bytes. Equals checks result and then the block bytes by content. GetHashCode is taken from
 * the ToHex text of the bytes. Copy makes this response take both values from another.
 */
using Elronex.Library.Extensions;
using ProtoBuf;
using System;
using System.ComponentModel;
using System.Linq;


namespace Elronex.Device.SLS.TagWriter.Messages
{
    [ProtoContract(Name = @"ISO15693ReadSingleBlockResponse")]
    public partial class ISO15693ReadSingleBlockResponse : ITWN4Message,  IExtensible
    {
        private bool _result;
        /// <summary>
        /// Stays null until set; protobuf-net writes nothing for null here because the member is
        /// optional with a null default.
        /// </summary>
        private byte[] _block_data;

        /// <summary>
        /// Equality compares result and the byte contents of block_data.
        /// </summary>
        public bool Equals(ISO15693ReadSingleBlockResponse other)
        {
            // Block arrays that are the same reference or both null match, a null against a
            // non-null array does not, and other pairs go to SequenceEqual, so {0x01,0x02} matches
            // a separate {0x01,0x02} but not {0x01}.
            if (other == null)
                return false;
            else if (ReferenceEquals(this, other))
                return true;
            else
                return this.result == other.result
                    && (ReferenceEquals(this.block_data, other.block_data)
                        || (this.block_data != null && other.block_data != null && this.block_data.SequenceEqual(other.block_data)));
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;
            else if (ReferenceEquals(this, obj))
                return true;
            else if (obj.GetType() != typeof(ISO15693ReadSingleBlockResponse))
                return false;
            return Equals((ISO15693ReadSingleBlockResponse)obj);
        }

        /// <summary>
        /// Copies result and block_data; both instances then share the same array.
        /// </summary>
        public void Copy(ISO15693ReadSingleBlockResponse source)
        {
            // A null source throws NullReferenceException at this line, before block_data changes.
            this.result = source.result;
            this.block_data = source.block_data;
        }

        public override int GetHashCode()
        {
            // Only block_data feeds the hash, so two responses that differ only in result share a
            // hash while Equals still tells them apart.
            return block_data.ToHex().GetHashCode();
        }

        public static bool operator ==(ISO15693ReadSingleBlockResponse left, ISO15693ReadSingleBlockResponse right) => object.Equals(left, right);

        public static bool operator !=(ISO15693ReadSingleBlockResponse left, ISO15693ReadSingleBlockResponse right) => !object.Equals(left, right);

        public ISO15693ReadSingleBlockResponse() { }

        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"result", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool result
        {
            get { return _result; }
            set { _result = value; }
        }

        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"block_data", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [DefaultValue(null)]
        public byte[] block_data
        {
            get { return _block_data; }
            set { _block_data = value; }
        }
        IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing) => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}
