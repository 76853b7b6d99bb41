/*
 * Carries a block of raw event log data with its length and two CRC values, one expected and one
 * calculated, as optional protobuf fields 1 to 4. Equals compares all four fields directly.
 * GetHashCode builds text from the same four values, with null data as empty text, so equal
 * replies share a hash. Zero ints and null data are left off the wire through their DefaultValue
 * attributes.
 */
using Elronex.Library.Extensions;
using System.ComponentModel;
using System.Linq;
using System.Text;
using ProtoBuf;

namespace Elronex.Device.SLS.TagWriter.Messages
{
    [ProtoContract(Name = @"SLSEventLogRawResponse")]
    public class SLSEventLogRawResponse : ISLSMessage, ITWN4Message, IExtensible
    {
        #region ISLSMessage Members
        #endregion
        #region Public Methods
        public bool Equals(SLSEventLogRawResponse other)
        {
            if (other == null)
            {
                return false;
            }
            if (ReferenceEquals(this, other))
            {
                return true;
            }
            // Two replies are equal when all four fields match; a null data array counts as empty.
            return length == other.length
                && crc_expected == other.crc_expected
                && crc_calculated == other.crc_calculated
                && (data ?? new byte[0]).SequenceEqual(other.data ?? new byte[0]);
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }
            if (ReferenceEquals(this, obj))
            {
                return true;
            }
            if (obj.GetType() != typeof(SLSEventLogRawResponse))
            {
                return false;
            }
            return Equals((SLSEventLogRawResponse)obj);
        }

        public override int GetHashCode()
        {
            var sb = new StringBuilder();

            // Example: length 4, crc_expected 10 and crc_calculated 10 give "41010", followed by
            // the data text, all joined without separators.
            sb.Append(length);
            sb.Append(crc_expected);
            sb.Append(crc_calculated);
            // Null data appends empty text instead of passing null to ToHex.
            sb.Append(data == null ? string.Empty : data.ToHex());

            return (sb.ToString().GetHashCode());
        }
        #endregion
        #region Operators

        public static bool operator ==(SLSEventLogRawResponse left, SLSEventLogRawResponse right)
        {
            return Equals(left, right);
        }

        public static bool operator !=(SLSEventLogRawResponse left, SLSEventLogRawResponse right)
        {
            return !Equals(left, right);
        }
        #endregion
        #region Constructors

        public SLSEventLogRawResponse() {
        }
        #endregion

        #region Properties

        private int _length;
        /// <summary>
        /// TwosComplement writes a plain varint, and a zero matches DefaultValue, so it is omitted
        /// and reads back as 0.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, Name=@"length", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int length
        {
            get { return _length; }
            set { _length = value; }
        }
        private int _crc_expected;
        /// <summary>
        /// The two CRCs are separate int fields, each written as a plain varint and each omitted
        /// when zero.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name=@"crc_expected", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int crc_expected
        {
            get { return _crc_expected; }
            set { _crc_expected = value; }
        }
        private int _crc_calculated;
        [global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = false, Name=@"crc_calculated", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int crc_calculated
        {
            get { return _crc_calculated; }
            set { _crc_calculated = value; }
        }
        private byte[] _data;
        /// <summary>
        /// A null array is left off the wire and reads back as null, which Equals treats like an
        /// empty array.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(4, IsRequired = false, Name=@"data", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [DefaultValue(null)]
        public byte[] data
        {
            get { return _data; }
            set { _data = value; }
        }
        #endregion

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        private IExtension extensionObject;
    }
}
