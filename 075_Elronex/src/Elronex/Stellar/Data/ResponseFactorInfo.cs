/*
 * Holds a response-factor version and count taken from two consecutive bytes. The type can be
 * deserialized but not serialized.
 */
using System;
using Elronex.Serialization;

namespace Elronex.Stellar.Data
{
    public class ResponseFactorInfo : IStellarSerializable
    {
        public ResponseFactorInfo( byte version, byte count )
        {
            this.version = version;
            this.count = count;
        }

        public byte Version
        {
            get
            {
                return version;
            }
        }

        public byte Count
        {
            get
            {
                return count;
            }
        }

        #region IStellarSerializable Members

        public byte[] ToByte()
        {
            // Serialization is not supported, so any caller that invokes ToByte on this type gets
            // NotSupportedException.
            throw new NotSupportedException();
        }

        /// <summary>
        /// Reads data[startIndex] as the version and data[startIndex + 1] as the count, so two
        /// bytes must be available from startIndex.
        /// </summary>
        public static ResponseFactorInfo Deserialize(byte[] data, int startIndex)
        {
            byte version = data[startIndex];
            byte count = data[startIndex + 1];

            return new ResponseFactorInfo( version, count );
        }

        #endregion

        readonly byte version;
        readonly byte count;
    }
}
