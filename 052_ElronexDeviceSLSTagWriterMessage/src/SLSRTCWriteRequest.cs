/*
 * Request that carries a single required int, seconds_since_1970, as protobuf field 1. GetHashCode
 * returns that value itself, so the hash-based Equals amounts to an exact comparison of the
 * seconds.
 */
using ProtoBuf;

namespace Elronex.Device.SLS.TagWriter.Messages
{
    [ProtoContract(Name = @"SLSRTCWriteRequest")]
    public class SLSRTCWriteRequest : ISLSMessage, ITWN4Message, IExtensible
    {
        #region ISLSMessage Members
        #endregion
        #region Public Methods
        public bool Equals(SLSRTCWriteRequest other)
        {
            if (other == null)
            {
                return false;
            }
            if (ReferenceEquals(this, other))
            {
                return true;
            }
            // The hash is the seconds value itself, so equal hashes mean equal fields. For
            // example, 1000 and 1000 are equal, while 1000 and 1001 are not.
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
            if (obj.GetType() != typeof(SLSRTCWriteRequest))
            {
                return false;
            }
            return Equals((SLSRTCWriteRequest)obj);
        }
        
        public override int GetHashCode()
        {
            // Returning the field directly gives each distinct second its own hash.
            return (seconds_since_1970);
        }
        #endregion
        #region Operators

        public static bool operator ==(SLSRTCWriteRequest left, SLSRTCWriteRequest right)
        {
            return Equals(left, right);
        }

        public static bool operator !=(SLSRTCWriteRequest left, SLSRTCWriteRequest right)
        {
            return !Equals(left, right);
        }
        #endregion
        #region Constructors

        public SLSRTCWriteRequest() {
        }
        #endregion

        #region Properties

        private int _seconds_since_1970;
        /// <summary>
        /// IsRequired true writes the value even when it is 0. An int holds at most 2147483647
        /// seconds, and TwosComplement writes the value as a plain varint.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name=@"seconds_since_1970", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int seconds_since_1970
        {
            get { return _seconds_since_1970; }
            set { _seconds_since_1970 = value; }
        }
        #endregion

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        private IExtension extensionObject;
    }
}
