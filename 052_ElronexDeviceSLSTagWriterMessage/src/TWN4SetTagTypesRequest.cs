/*
 * Sends two unsigned integer settings, hf and lf, as a protobuf-net message. GetHashCode combines
 * them through Tuple.Create, and Equals compares those hash codes.
 */
using ProtoBuf;
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;

namespace Elronex.Device.SLS.TagWriter.Messages
{
    [ProtoContract(Name = @"TWN4SetTagTypesRequest")]
    public class TWN4SetTagTypesRequest : ITWN4Message, IExtensible
    {
        #region Equality operators
        public bool Equals(TWN4SetTagTypesRequest other)
        {
            if (other == null) { return false; }
            if (ReferenceEquals(this, other)) { return true; }
            // Compares the combined tuple hashes rather than hf and lf themselves.
            return Equals(other.GetHashCode(), GetHashCode());
        }

        public override bool Equals(object obj)
        {
            if (obj == null) { return false; }
            if (ReferenceEquals(this, obj)) { return true; }
            if (obj.GetType() != typeof(TWN4SetTagTypesRequest)) { return false; }
            return Equals((TWN4SetTagTypesRequest)obj);
        }

        public override int GetHashCode()
        {
            // Tuple hashing depends on the order of the pair, so swapping hf and lf generally
            // gives a different hash.
            return Tuple.Create(hf, lf).GetHashCode();
        }

        public static bool operator ==(TWN4SetTagTypesRequest left, TWN4SetTagTypesRequest right)
        {
            return Equals(left, right);
        }

        public static bool operator !=(TWN4SetTagTypesRequest left, TWN4SetTagTypesRequest right)
        {
            return !Equals(left, right);
        }
        #endregion

        #region Public interface

        private uint _hf = default;

        /// <summary>
        /// TwosComplement on a uint writes a plain varint, so values of 2^28 and above take five
        /// bytes. Zero matches DefaultValue and is not written.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"hf", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint hf
        {
            get { return _hf; }
            set { _hf = value; }
        }

        private uint _lf = default;

        /// <summary>
        /// Uses the same encoding and default rules as hf.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"lf", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint lf
        {
            get { return _lf; }
            set { _lf = value; }
        }

        /// <summary>
        /// Keeps unknown fields from a decoded message.
        /// </summary>
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        #endregion
    }
}
