using System;

namespace Elronex.Stellar.Data
{
    /// <summary>
    /// A 2-byte value that represents the password (3 digits)
    /// </summary>
    public class SetupPassword : IStellarSerializable
    {
        //Backing field
        readonly ushort password;

        ///<summary>
        ///The constructor of the SetupPassword object
        ///</summary>
        public SetupPassword(ushort password)
        {
            this.password = password;
        }

        ///<summary>
        ///Convert a SetupPassword object into byte[] data.
        ///</summary>
        public byte[] ToByte()
        {
            // The bytes are swapped so the password goes out big-endian, e.g. 123 (0x007B) gives
            // 00 7B.
            byte[] intData = BitConverter.GetBytes(password);
            byte tmp = intData[0];
            intData[0] = intData[1];
            intData[1] = tmp;
            return intData;
        }

        /// <summary>
        /// Returns the first digit of the set pasword
        /// </summary>
        public int Digit1
        {
            get
            {
                // Zero-padded to three digits, so 7 reads as 0, 0, 7. Values above 999 give longer
                // strings, and only the first three characters are used.
                var toStr = string.Format("{0:000}", password);
                return int.Parse(toStr.Substring(0, 1));
            }
        }

        /// <summary>
        /// Returns the second digit of the set pasword
        /// </summary>
        public int Digit2
        {
            get
            {
                var toStr = string.Format("{0:000}", password);
                return int.Parse(toStr.Substring(1, 1));
            }
        }

        /// <summary>
        /// Returns the third digit of the set pasword
        /// </summary>
        public int Digit3
        {
            get
            {
                var toStr = string.Format("{0:000}", password);
                return int.Parse(toStr.Substring(2, 1));
            }
        }

        public static SetupPassword Deserialize(byte[] data, int startIndex)
        {
            // Reads the two bytes big-endian, the inverse of ToByte.
            ushort val = BitConverter.ToUInt16(new byte[] { data[startIndex + 1], data[startIndex] }, 0);
            return new SetupPassword(val);
        }
    }

    [Obsolete("Legacy code")]
    public static class PasswordConverter
    {
        public static byte[] GetPasswordBytes(int password16)
        {
            byte[] intData = BitConverter.GetBytes(password16);
            // Keeps the low two bytes of the int, high byte first.
            return new byte[] { intData[1], intData[0] };
        }

        public static int GetPasswordInt32(byte[] password)
        {
            // Reads the first two bytes in machine order as a signed value, so results above
            // 0x7FFF come back negative.
            return (int)BitConverter.ToInt16(password, 0);
        }
    }
}
