/*
 * Reply to a configuration write that holds only an optional success flag, as protobuf field 1.
 * Equals compares the nullable backing field directly, and GetHashCode hashes that same field, so
 * equal objects always share a hash. resultSpecified, ShouldSerializeresult and Resetresult let
 * protobuf-net write the flag only when it was set.
 */
using ProtoBuf;
using System.Xml.Serialization;

namespace Elronex.Device.SLS.TagWriter.Messages
{
    [ProtoContract(Name = @"M1TagConfigurationWriteResponse")]
    public class M1TagConfigurationWriteResponse : IM1Message, ITWN4Message, IExtensible
    {
        #region IM1Message Members
        #endregion
        #region Public Methods
        public bool Equals(M1TagConfigurationWriteResponse other)
        {
            if (other == null)
            {
                return false;
            }
            if (ReferenceEquals(this, other))
            {
                return true;
            }
            // Compares the stored result, including whether it is set.
            return _result == other._result;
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
            if (obj.GetType() != typeof(M1TagConfigurationWriteResponse))
            {
                return false;
            }
            return Equals((M1TagConfigurationWriteResponse)obj);
        }

        public override int GetHashCode()
        {
            // A nullable with no value hashes to 0, and a bool hashes to 0 for false and 1 for
            // true. So unset and false share a hash, while Equals still tells them apart.
            return _result.GetHashCode();
        }
        #endregion
        #region Operators

        public static bool operator ==(M1TagConfigurationWriteResponse left, M1TagConfigurationWriteResponse right)
        {
            return Equals(left, right);
        }

        public static bool operator !=(M1TagConfigurationWriteResponse left, M1TagConfigurationWriteResponse right)
        {
            return !Equals(left, right);
        }
        #endregion
        #region Constructors

        public M1TagConfigurationWriteResponse() {
        }
        #endregion

        #region Properties

        /// <summary>
        /// Null means not set. The getter then reads false, but equality still sees the difference.
        /// </summary>
        private bool? _result;
        [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool result
        {
            get { return _result ?? default(bool); }
            set { _result = value; }
        }
        [XmlIgnore]
        public bool resultSpecified
        {
            get { return _result != null; }
            // Setting true while unset stores false, and setting false while set clears the field
            // to null. Any other call changes nothing.
            set { if (value == (_result == null)) _result = value ? result : (bool?)null; }
        }
        /// <summary>
        /// protobuf-net calls these by naming convention to decide whether field 1 is written and
        /// to clear it.
        /// </summary>
        private bool ShouldSerializeresult() { return resultSpecified; }
        private void Resetresult() { resultSpecified = false; }

        #endregion

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        private IExtension extensionObject;
    }
}
