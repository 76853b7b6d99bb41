/*
 * Reports an NTAG operation's outcome as one required boolean. bool.GetHashCode gives 1 for true
 * and 0 for false, and Equals compares those hashes. Two responses are therefore equal exactly
 * when their result flags match.
 */
using ProtoBuf;
using System;


namespace Elronex.Device.SLS.TagWriter.Messages
{
    [ProtoContract(Name = @"NTAGSimpleResponse")]
    public partial class NTAGSimpleResponse : ITWN4Message,  IExtensible
    {
        /// <summary>
        /// Required, so a false result is written rather than left off.
        /// </summary>
        private bool _result;

        public bool Equals(NTAGSimpleResponse other)
        {
            // Goes through the overloaded ==, that is object.Equals(other, null), which is true
            // only for a null other.
            if (other == null)
                return false;
            else if (ReferenceEquals(this, other))
                return true;
            else
                return object.Equals(other.GetHashCode(), this.GetHashCode());
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;
            else if (ReferenceEquals(this, obj))
                return true;
            else if (obj.GetType() != typeof(NTAGSimpleResponse))
                return false;
            // Derived instances were rejected above, so only the exact type is compared here.
            return Equals((NTAGSimpleResponse)obj);
        }

        public override int GetHashCode()
        {
            return result.GetHashCode();
        }

        public static bool operator ==(NTAGSimpleResponse left, NTAGSimpleResponse right) => object.Equals(left, right);

        public static bool operator !=(NTAGSimpleResponse left, NTAGSimpleResponse right) => !object.Equals(left, right);

        public NTAGSimpleResponse() { }

        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"result", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool result
        {
            get { return _result; }
            set { _result = value; }
        }
        IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing) => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}
