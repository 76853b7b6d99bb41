/*
 * Writes data to an NTAG page, with the page number and bytes as required protobuf-net fields.
 * GetHashCode combines the page with the ToHex text of data through a Tuple. Equals treats two
 * writes as equal when those hashes match, so the same page and the same bytes in separate arrays
 * compare equal.
 */
using Elronex.Library.Extensions;
using ProtoBuf;
using System;


namespace Elronex.Device.SLS.TagWriter.Messages
{
    [ProtoContract(Name = @"NTAGWrite")]
    public partial class NTAGWrite : ITWN4Message,  IExtensible
    {
        private int _page;
        private byte[] _data;

        public bool Equals(NTAGWrite other)
        {
            // The overloaded == becomes object.Equals(other, null), which is true only when other
            // is null.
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
            else if (obj.GetType() != typeof(NTAGWrite))
                return false;
            return Equals((NTAGWrite)obj);
        }

        public override int GetHashCode()
        {            
            // Tuple hashing mixes both items, so a change to either the page or the bytes feeds
            // into the result.
            return Tuple.Create(page, data.ToHex()).GetHashCode();
        }

        public static bool operator ==(NTAGWrite left, NTAGWrite right) => object.Equals(left, right);

        public static bool operator !=(NTAGWrite left, NTAGWrite right) => !object.Equals(left, right);

        public NTAGWrite() { }

        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"page", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int page
        {
            get { return _page; }
            set { _page = value; }
        }

        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"data", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public byte[] data
        {
            get { return _data; }
            set { _data = value; }
        }
        IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing) => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}
