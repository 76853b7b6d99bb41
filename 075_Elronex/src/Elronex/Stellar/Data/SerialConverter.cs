using System;

namespace Elronex.Stellar.Data
{
    /// <summary>
    /// Convert serial number
    /// </summary>
    [Obsolete("Legacy code")]
    public static class SerialConverter
    {
        /// <summary>
        /// Convert the serial to byte array
        /// </summary>
        public static byte[] Serialize(int serial32)
        {
            byte[] intData = BitConverter.GetBytes(serial32);
            // Same 3-byte big-endian layout as SerialNumber.ToByte; the top byte of serial32 is
            // lost.
            return new byte[] { intData[2], intData[1], intData[0] };
        }

        /// <summary>
        /// Convert serial byte array to serial number
        /// </summary>
        public static int DecodeSerial(byte[] machineFormat)
        {
            // Only the first three bytes are read, most significant first.
            int intSerialNumber = machineFormat[0];
            intSerialNumber <<= 8;
            intSerialNumber += machineFormat[1];
            intSerialNumber <<= 8;
            intSerialNumber += machineFormat[2];
            return intSerialNumber;
        }
    }
}
