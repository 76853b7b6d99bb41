/*
 * Reports whether an ISO 15693 write succeeded through one required boolean. GetHashCode maps true
 * to 1 and false to 0, and Equals compares those hashes. Two responses are therefore equal exactly
 * when their result flags match.
 */
using ProtoBuf;
using System;


namespace Elronex.Device.SLS.TagWriter.Messages
{
    [ProtoContract(Name = @"ISO15693WriteResponse")]
    public partial class ISO15693WriteResponse : ITWN4Message,  IExtensible
    {
        /// <summary>
        /// Required, so false is written on the wire rather than omitted.
        /// </summary>
        private bool _result;

        public bool Equals(ISO15693WriteResponse other)
        {
            // The overloaded == turns this into object.Equals(other, null), which is true only for
            // a null other, so the check does not recurse.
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
            else if (obj.GetType() != typeof(ISO15693WriteResponse))
                return false;
            return Equals((ISO15693WriteResponse)obj);
        }

        public void Copy(ISO15693WriteResponse source)
        {
            // result is the only field to copy; a null source throws NullReferenceException.
            this.result = source.result;
        }

        public override int GetHashCode()
        {
            return result == true ? 1 : 0;
        }

        public static bool operator ==(ISO15693WriteResponse left, ISO15693WriteResponse right) => object.Equals(left, right);

        public static bool operator !=(ISO15693WriteResponse left, ISO15693WriteResponse right) => !object.Equals(left, right);

        public ISO15693WriteResponse() { }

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
