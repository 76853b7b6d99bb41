/*
 * Reports whether a tag-type setting was accepted, as a protobuf-net message with one required
 * flag. Equality compares hash codes, and the hash is that of result's text, True or False. Two
 * replies are therefore equal exactly when their flags match.
 */
using ProtoBuf;
using System.Diagnostics.CodeAnalysis;
using Elronex.Library.Extensions;
using Elronex.Library.Extensions.Enum;

namespace Elronex.Device.SLS.TagWriter.Messages
{
    [ProtoContract(Name = @"TWN4SetTagTypesResponse")]
    public class TWN4SetTagTypesResponse : ITWN4Message, IExtensible
    {
        #region Equality operators
        public bool Equals(TWN4SearchTagResponse other)
        {
            if (other == null) { return false; }
            if (ReferenceEquals(this, other)) { return true; }
            return Equals(other.GetHashCode(), GetHashCode());
        }

        public override bool Equals(object obj)
        {
            if (obj == null) { return false; }
            if (ReferenceEquals(this, obj)) { return true; }
            if (obj.GetType() != typeof(TWN4SetTagTypesResponse)) { return false; }
            // Compares the hash codes directly and does not call a typed overload.
            return Equals(((TWN4SetTagTypesResponse)obj).GetHashCode(), GetHashCode());
        }

        /// <summary>
        /// Assigns result from source; a null source throws NullReferenceException.
        /// </summary>
        public void Copy(TWN4SetTagTypesResponse source)
        {
            this.result = source.result;
        }

        public override int GetHashCode()
        {
            return result.ToString().GetHashCode();
        }

        /// <summary>
        /// object.Equals settles the null cases before the override is reached.
        /// </summary>
        public static bool operator ==(TWN4SetTagTypesResponse left, TWN4SetTagTypesResponse right)
        {
            return Equals(left, right);
        }

        public static bool operator !=(TWN4SetTagTypesResponse left, TWN4SetTagTypesResponse right)
        {
            return !Equals(left, right);
        }
        #endregion

        #region Public interface

        private bool _result;
        /// <summary>
        /// IsRequired makes protobuf-net write result even when it is false.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"result", DataFormat = DataFormat.Default)]
        public bool result
        {
            get { return _result; }
            set { _result = value; }
        }

        /// <summary>
        /// Keeps unknown protobuf fields from a decoded reply.
        /// </summary>
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);


        #endregion
    }
}
