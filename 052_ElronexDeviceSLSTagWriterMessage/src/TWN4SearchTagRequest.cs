/*
 * Asks for a tag search as a protobuf-net message with one integer option, max_id_bytes, which
 * defaults to 32. The hash code is the option's value itself, so Equals, which compares hash
 * codes, comes down to comparing max_id_bytes exactly.
 */
using ProtoBuf;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using Elronex.Library.Extensions;
using Elronex.Library.Extensions.Enum;

namespace Elronex.Device.SLS.TagWriter.Messages
{
    [ProtoContract(Name = @"TWN4SearchTagRequest")]
    public class TWN4SearchTagRequest : ITWN4Message, IExtensible
    {
        #region Equality operators
        public bool Equals(TWN4SearchTagRequest other)
        {
            if (other == null) { return false; }
            if (ReferenceEquals(this, other)) { return true; }
            return Equals(other.GetHashCode(), GetHashCode());
        }

        public override bool Equals(object obj)
        {
            if (obj == null) { return false; }
            if (ReferenceEquals(this, obj)) { return true; }
            if (obj.GetType() != typeof(TWN4SearchTagRequest)) { return false; }
            return Equals((TWN4SearchTagRequest)obj);
        }

        public override int GetHashCode()
        {
            return max_id_bytes;
        }

        public static bool operator ==(TWN4SearchTagRequest left, TWN4SearchTagRequest right)
        {
            return Equals(left, right);
        }

        public static bool operator !=(TWN4SearchTagRequest left, TWN4SearchTagRequest right)
        {
            return !Equals(left, right);
        }
        #endregion

        #region Public interface

        /// <summary>
        /// The initializer and DefaultValue both use 32. protobuf-net omits 32 from the output, and
        /// a reader relies on this initializer to get 32 back, so the two must change together.
        /// </summary>
        private int _max_id_bytes = 32;
        [ProtoMember(1, IsRequired = false, Name = @"max_id_bytes", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(32)]
        public int max_id_bytes
        {
            get { return _max_id_bytes; }
            set { _max_id_bytes = value; }
        }

        private IExtension extensionObject;
        /// <summary>
        /// Keeps unknown fields from a decoded request.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);

        #endregion
    }
}
