/*
 * Reply to a tag read holding a required success flag and the raw data bytes. Equality goes by a
 * hash of the flag and the ToHex text of data. Two helpers inspect status bits in byte 6 of data
 * without looking at the flag.
 */
using Elronex.Library.Extensions;
using System;
using ProtoBuf;

namespace Elronex.Device.SLS.TagWriter.Messages
{
    [ProtoContract(Name = @"NTAGReadResponse")]
    public class NTAGReadResponse : ITWN4Message, IExtensible
    {
        #region ITWN4Message Members
        #endregion

        #region Public Methods
        public bool Equals(NTAGReadResponse other)
        {
            if (other == null)
            {
                return false;
            }
            if (ReferenceEquals(this, other))
            {
                return true;
            }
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
            if (obj.GetType() != typeof(NTAGReadResponse))
            {
                return false;
            }
            return Equals((NTAGReadResponse)obj);
        }

        public override int GetHashCode()
        {
            // Equals compares only this tuple hash, so the flag and the data text both count
            // toward equality.
            return (Tuple.Create(result, data.ToHex()).GetHashCode());
        }
        #endregion
        #region Operators

        public static bool operator ==(NTAGReadResponse left, NTAGReadResponse right)
        {
            return Equals(left, right);
        }

        public static bool operator !=(NTAGReadResponse left, NTAGReadResponse right)
        {
            return !Equals(left, right);
        }
        #endregion
        #region Public Methods
        /// <summary>
        /// Looks only at byte 6 of the returned data. False when data is null or has 6 bytes or
        /// fewer; otherwise true when bit 0x10 is set.
        /// </summary>
        public bool IsSRAM_I2C_READY()
        {
            // Example: a data[6] of 0x18 has both 0x10 and 0x08 set, so this and IsSRAM_RF_READY
            // both return true; 0x10 alone makes only this one true. The length test runs first,
            // so index 6 is never read past the end.
            return (data != null && data.Length > 6 && ((data[6] & 0x10) != 0));
        }

        /// <summary>
        /// Also reads byte 6, and is true when bit 0x08 is set, the same test as
        /// IsSRAM_I2C_READY on a different bit.
        /// </summary>
        public bool IsSRAM_RF_READY()
        {
            // Example: a data[6] of 0x08 gives true here and false from IsSRAM_I2C_READY. A 6-byte
            // array gives false from both.
            return (data != null && data.Length > 6 && ((data[6] & 0x08) != 0));
        }
        #endregion
        #region Constructors

        public NTAGReadResponse() {
        }
        #endregion

        #region Properties

        private bool _result;
        /// <summary>
        /// Both members are required, so protobuf-net writes them on every serialisation.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool result
        {
            get { return _result; }
            set { _result = value; }
        }
        private byte[] _data;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"data", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public byte[] data
        {
            get { return _data; }
            set { _data = value; }
        }
        #endregion

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        private IExtension extensionObject;
    }
}
