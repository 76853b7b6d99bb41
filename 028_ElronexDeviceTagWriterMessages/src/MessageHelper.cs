/*
 * Holds the ASCII control bytes DLE, STX and ETX, plus space, along with the DLE STX and DLE ETX
 * pairs that bound a frame. It also provides UTF-8 conversion between strings and byte arrays.
 */
using System.Linq;
using System.Text;

namespace Elronex.Device.TagWriter.Messages
{
    public static class MessageHelper
    {
        public static byte DLE = 0x10;
        public static byte STX = 0x02;
        public static byte ETX = 0x03;
        public static byte SP = 0x20;

        public static byte[] LeadingBytes = { DLE, STX };
        public static byte[] TrailingBytes = { DLE, ETX };

        public static byte[] StringToByteArray(string value)
        {
            return Encoding.UTF8.GetBytes(value).ToArray();
        }

        public static string ByteArrayToString(byte[] value, int offset)
        {
            // Decodes from offset to the end of the array. An offset past the length throws.
            return Encoding.UTF8.GetString(value, offset, value.Length - offset);
        }
    }
}
