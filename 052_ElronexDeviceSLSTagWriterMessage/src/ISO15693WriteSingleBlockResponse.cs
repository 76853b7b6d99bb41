/*
 * Reports whether writing one ISO 15693 block succeeded, using a single required boolean.
 * GetHashCode returns 1 for true and 0 for false, and Equals compares those values, so responses
 * are equal exactly when their flags agree. The == and != operators go through object.Equals.
 */
using ProtoBuf;
using System;


namespace Elronex.Device.SLS.TagWriter.Messages
{
    [ProtoContract(Name = @"ISO15693WriteSingleBlockResponse")]
    public partial class ISO15693WriteSingleBlockResponse : ITWN4Message,  IExtensible
    {
        /// <summary>
        /// Required, so a false result is still written.
        /// </summary>
        private bool _result;

        public bool Equals(ISO15693WriteSingleBlockResponse other)
        {
            // Uses the overloaded ==, which resolves to object.Equals(other, null) and is true
            // only when other is null.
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
            else if (obj.GetType() != typeof(ISO15693WriteSingleBlockResponse))
                return false;
            // Reached only for the exact type, so derived instances are never equal through this
            // overload.
            return Equals((ISO15693WriteSingleBlockResponse)obj);
        }

        public void Copy(ISO15693WriteSingleBlockResponse source)
        {
            // A null source throws NullReferenceException.
            this.result = source.result;
        }

        public override int GetHashCode()
        {
            return result == true ? 1 : 0;
        }

        public static bool operator ==(ISO15693WriteSingleBlockResponse left, ISO15693WriteSingleBlockResponse right) => object.Equals(left, right);

        public static bool operator !=(ISO15693WriteSingleBlockResponse left, ISO15693WriteSingleBlockResponse right) => !object.Equals(left, right);

        public ISO15693WriteSingleBlockResponse() { }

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
