/*
 * Carries the outcome of an ISO 15693 read: a required success flag and the optional bytes read.
 * Equals compares result and the contents of data. GetHashCode derives from the ToHex text of
 * data. Copy makes this response take on another's values.
 */
using Elronex.Library.Extensions;
using ProtoBuf;
using System;
using System.ComponentModel;
using System.Linq;


namespace Elronex.Device.SLS.TagWriter.Messages
{
    [ProtoContract(Name = @"ISO15693ReadResponse")]
    public partial class ISO15693ReadResponse : ITWN4Message,  IExtensible
    {
        private bool _result;
        /// <summary>
        /// Null until set; with DefaultValue null and the field optional, protobuf-net writes
        /// nothing for a null array.
        /// </summary>
        private byte[] _data;

        /// <summary>
        /// Equality compares result and the byte contents of data.
        /// </summary>
        public bool Equals(ISO15693ReadResponse other)
        {
            // Data arrays that are both null or the same reference count as equal; a null against
            // a non-null array is unequal; otherwise SequenceEqual checks length and every byte.
            if (other == null)
                return false;
            else if (ReferenceEquals(this, other))
                return true;
            else
                return this.result == other.result
                    && (ReferenceEquals(this.data, other.data)
                        || (this.data != null && other.data != null && this.data.SequenceEqual(other.data)));
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;
            else if (ReferenceEquals(this, obj))
                return true;
            else if (obj.GetType() != typeof(ISO15693ReadResponse))
                return false;
            return Equals((ISO15693ReadResponse)obj);
        }

        /// <summary>
        /// Copies result and data; both instances then share the same array.
        /// </summary>
        public void Copy(ISO15693ReadResponse source)
        {
            // A null source throws NullReferenceException here, before either field changes.
            this.result = source.result;
            this.data = source.data;
        }

        public override int GetHashCode()
        {
            // result is left out, so responses that differ only in result share a hash; Equals
            // still separates them by result.
            return data.ToHex().GetHashCode();
        }

        public static bool operator ==(ISO15693ReadResponse left, ISO15693ReadResponse right) => object.Equals(left, right);

        public static bool operator !=(ISO15693ReadResponse left, ISO15693ReadResponse right) => !object.Equals(left, right);

        public ISO15693ReadResponse() { }

        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"result", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool result
        {
            get { return _result; }
            set { _result = value; }
        }

        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"data", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [DefaultValue(null)]
        public byte[] data
        {
            get { return _data; }
            set { _data = value; }
        }
        IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing) => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}
