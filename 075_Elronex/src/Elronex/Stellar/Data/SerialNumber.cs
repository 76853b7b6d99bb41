using System;

namespace Elronex.Stellar.Data
{
    /// <summary>
    /// Represent the serial number of the device.
    /// </summary>
    public class SerialNumber : IStellarSerializable
    {
        //This field is only serial number on communication terminal, not on field node.
        readonly int serial;

        /// <summary>
        /// The constructor for ModuleSerialNumber.
        /// </summary>
        public SerialNumber(int serial)
        {
            this.serial = serial;
        }

        /// <summary>
        /// Convert ModuleSerialNumber object to a byte[] data.
        /// </summary>
        public byte[] ToByte()
        {
            // The int is written as a 3-byte big-endian value and its top byte is dropped, e.g.
            // 0x012345 gives 01 23 45.
            byte[] intData = BitConverter.GetBytes(serial);
            byte[] result = new byte[] { intData[2], intData[1], intData[0] };
            return result;
        }

        /// <summary>
        /// Converts byte[] data to object.
        /// </summary>
        public static SerialNumber Deserialize(byte[] data, int startIndex)
        {
            // Reads three bytes big-endian, so startIndex + 2 must be inside data.
            int serial = data[startIndex];
            serial <<= 8;
            serial += (int)data[startIndex + 1];
            serial <<= 8;
            serial += (int)data[startIndex + 2];
            return new SerialNumber(serial);
        }
    }
}
