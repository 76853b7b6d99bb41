/*
 * Wraps one byte array as a protobuf-net message. Equals compares hash codes, and the hash comes
 * from the array's hex text, made by the library ToHex extension. Two instances holding the same
 * bytes in different arrays therefore compare equal.
 */
using ProtoBuf;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using Elronex.Library.Extensions;
using Elronex.Library.Extensions.Enum;

namespace Elronex.Device.SLS.TagWriter.Messages
{
    [ProtoContract(Name = @"TWN4RawData")]
    public class TWN4RawData : ITWN4Message, IExtensible
    {
        #region Equality operators
        public bool Equals(TWN4RawData other)
        {
            if (other == null) { return false; }
            if (ReferenceEquals(this, other)) { return true; }
            return Equals(other.GetHashCode(), GetHashCode());
        }

        public override bool Equals(object obj)
        {
            if (obj == null) { return false; }
            if (ReferenceEquals(this, obj)) { return true; }
            if (obj.GetType() != typeof(TWN4RawData)) { return false; }
            return Equals((TWN4RawData)obj);
        }

        public override int GetHashCode()
        {
            return bytes.ToHex().GetHashCode();
        }

        /// <summary>
        /// object.Equals settles null cases first: two nulls are equal, and one null is not.
        /// </summary>
        public static bool operator ==(TWN4RawData left, TWN4RawData right)
        {
            return Equals(left, right);
        }

        public static bool operator !=(TWN4RawData left, TWN4RawData right)
        {
            return !Equals(left, right);
        }
        #endregion

        #region Public interface

        /// <summary>
        /// Defaults to null and is left out of the message while null.
        /// </summary>
        private byte[] _bytes;
        [ProtoMember(1, IsRequired = false, Name = @"bytes", DataFormat = DataFormat.Default)]
        [DefaultValue(null)]
        public byte[] bytes
        {
            get { return _bytes; }
            set { _bytes = value; }
        }

        private IExtension extensionObject;
        /// <summary>
        /// Holds protobuf fields outside number 1 from a decoded message.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        #endregion
    }
}
