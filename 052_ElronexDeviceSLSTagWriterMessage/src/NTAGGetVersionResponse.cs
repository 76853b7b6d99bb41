/*
 * Reply that pairs a required success flag with the version bytes, as fields 1 and 2 on the wire.
 * Equals defers to GetHashCode, which hashes a tuple of the flag and the ToHex text of the version
 * array. Two replies are therefore equal when those tuple hashes match.
 */
using Elronex.Library.Extensions;
using System;
using ProtoBuf;

namespace Elronex.Device.SLS.TagWriter.Messages
{
    [ProtoContract(Name = @"NTAGGetVersionResponse")]
    public class NTAGGetVersionResponse : ITWN4Message, IExtensible
    {
        #region ITWN4Message Members
        #endregion

        #region Public Methods
        public bool Equals(NTAGGetVersionResponse other)
        {
            if (other == null)
            {
                return false;
            }
            if (ReferenceEquals(this, other))
            {
                return true;
            }
            // Equality is decided by the tuple hash alone, so both the flag and the version text
            // must hash alike.
            return Equals(other.GetHashCode(), GetHashCode());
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
            if (obj.GetType() != typeof(NTAGGetVersionResponse))
            {
                return false;
            }
            return Equals((NTAGGetVersionResponse)obj);
        }

        public override int GetHashCode()
        {
            // The array goes through the ToHex extension rather than its own GetHashCode, which on
            // an array reflects only identity. Tuple then combines the flag's hash with the text's
            // hash.
            return (Tuple.Create(result, version.ToHex()).GetHashCode());
        }
        #endregion
        #region Operators

        public static bool operator ==(NTAGGetVersionResponse left, NTAGGetVersionResponse right)
        {
            return Equals(left, right);
        }

        public static bool operator !=(NTAGGetVersionResponse left, NTAGGetVersionResponse right)
        {
            return !Equals(left, right);
        }
        #endregion
        #region Constructors

        public NTAGGetVersionResponse() {
        }
        #endregion

        #region Properties

        private bool _result;
        /// <summary>
        /// IsRequired true makes protobuf-net write the flag on every serialisation, even when it
        /// is false.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool result
        {
            get { return _result; }
            set { _result = value; }
        }
        private byte[] _version;
        /// <summary>
        /// Also required, so the version field is always written.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = true, Name=@"version", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public byte[] version
        {
            get { return _version; }
            set { _version = value; }
        }
        #endregion

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        private IExtension extensionObject;
    }
}
