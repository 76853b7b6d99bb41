/*
 * Asks the writer to store bytes on an ISO 15693 tag, with a required payload and an optional tag
 * id sent as protobuf-net fields numbered 2 and 3. Equals compares both arrays by content through
 * one shared helper. GetHashCode looks only at the payload's ToHex text, so a differing tag id
 * alone never changes the hash.
 */
using Elronex.Library.Extensions;
using ProtoBuf;
using System;
using System.ComponentModel;
using System.Linq;


namespace Elronex.Device.SLS.TagWriter.Messages
{
    [ProtoContract(Name = @"ISO15693WriteRequest")]
    public partial class ISO15693WriteRequest : ITWN4Message,  IExtensible
    {
        /// <summary>
        /// Its wire number is 2; protobuf-net identifies fields by these numbers, so changing them
        /// breaks reading of messages written with the old ones.
        /// </summary>
        private byte[] _data;
        private byte[] _tag_id;

        /// <summary>
        /// Equality compares the contents of data and tag_id.
        /// </summary>
        public bool Equals(ISO15693WriteRequest other)
        {
            if (other == null)
                return false;
            else if (ReferenceEquals(this, other))
                return true;
            else
                return BytesEqual(other.data, this.data) && BytesEqual(other.tag_id, this.tag_id);
        }

        /// <summary>
        /// The same reference, including two nulls, returns true; exactly one null returns false;
        /// otherwise SequenceEqual compares length and each byte, so {1,2} against {1,2,3} is
        /// false.
        /// </summary>
        private static bool BytesEqual(byte[] a, byte[] b)
        {
            return ReferenceEquals(a, b) || (a != null && b != null && a.SequenceEqual(b));
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;
            else if (ReferenceEquals(this, obj))
                return true;
            else if (obj.GetType() != typeof(ISO15693WriteRequest))
                return false;
            return Equals((ISO15693WriteRequest)obj);
        }

        public static bool operator ==(ISO15693WriteRequest left, ISO15693WriteRequest right) => object.Equals(left, right);

        public static bool operator !=(ISO15693WriteRequest left, ISO15693WriteRequest right) => !object.Equals(left, right);

        public override int GetHashCode()
        {
            return data.ToHex().GetHashCode();
        }

        public ISO15693WriteRequest() { }

        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"data", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public byte[] data
        {
            get { return _data; }
            set { _data = value; }
        }

        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"tag_id", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [DefaultValue(null)]
        public byte[] tag_id
        {
            get { return _tag_id; }
            set { _tag_id = value; }
        }
        IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing) => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}
