/*
 * Carries the outcome of a generic ISO 15693 command: a required success flag and optional reply
 * bytes. Equals compares result and data by content. GetHashCode derives from the ToHex text of
 * data alone. Copy transfers only the flag from another response.
 */
using Elronex.Library.Extensions;
using ProtoBuf;
using System;
using System.ComponentModel;
using System.Linq;


namespace Elronex.Device.SLS.TagWriter.Messages
{
    [ProtoContract(Name = @"ISO15693GenericCommandResponse")]
    public partial class ISO15693GenericCommandResponse : ITWN4Message,  IExtensible
    {
        private bool _result;
        private byte[] _data;

        /// <summary>
        /// Equality compares result and the byte contents of data.
        /// </summary>
        public bool Equals(ISO15693GenericCommandResponse other)
        {
            // After the null and same-instance checks, data arrays that are the same reference or
            // both null count as equal, one null against a non-null is unequal, and otherwise
            // bytes are compared one by one, so {1,2} equals a separate {1,2}.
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
            else if (obj.GetType() != typeof(ISO15693GenericCommandResponse))
                return false;
            return Equals((ISO15693GenericCommandResponse)obj);
        }

        /// <summary>
        /// Leaves data on this instance as it was; a null source throws NullReferenceException.
        /// </summary>
        public void Copy(ISO15693GenericCommandResponse source)
        {
            this.result = source.result;
        }

        public override int GetHashCode()
        {
            // result plays no part, so two responses differing only in result share a hash, which
            // is allowed because Equals still tells them apart.
            return data.ToHex().GetHashCode();
        }

        public static bool operator ==(ISO15693GenericCommandResponse left, ISO15693GenericCommandResponse right) => object.Equals(left, right);

        public static bool operator !=(ISO15693GenericCommandResponse left, ISO15693GenericCommandResponse right) => !object.Equals(left, right);

        public ISO15693GenericCommandResponse() { }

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
