/*
 * Pairs a site byte with a signed 16-bit gas value and packs them as three bytes, the site first
 * and the value big-endian after it; Deserialize reads the same layout starting at startIndex.
 */
using System;
using Elronex.Serialization;

namespace Elronex.Stellar.Data
{
    public class CalibrationGas : IStellarSerializable
    {
        private readonly byte site;
        private readonly short gasValue;


        public CalibrationGas(byte site, short gasValue)
        {
            this.site = site;
            this.gasValue = gasValue;
        }

        public short Value
        {
            get
            {
                return this.gasValue;
            }
        }

        #region IStellarSerializable Members

        public byte[] ToByte()
        {
            byte[] data = new byte[3];

            data[0] = this.site;
            // For example, site 2 with value 500 (0x01F4) serializes as 0x02, 0x01, 0xF4.
            System.Buffer.BlockCopy(BinaryConverter.GetBytes(this.gasValue, ByteOrder.BigEndian), 0, data, 1, 2);

            return data;
        }
        #endregion
        #region Static methods

        public static CalibrationGas Deserialize(byte[] data, int startIndex)
        {
            var site = data[startIndex];
            var gasValue = BinaryConverter.ToInt16(data, startIndex + 1, ByteOrder.BigEndian);

            return new CalibrationGas(site, gasValue);
        }
        #endregion
    }
}
