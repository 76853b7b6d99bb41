/*
 * Holds the DLE/STX and DLE/ETX byte pairs that mark frame boundaries. It converts between strings
 * and bytes with code page 28591 (ISO-8859-1), which maps each character to one byte.
 */
using System.Linq;
using System.Text;

namespace Elronex.Device.AlphaBase
{
  public static class MessageHelper
  {
    #region constant values

    public static byte DLE = 0x10;
    public static byte STX = 0x02;
    public static byte ETX = 0x03;
    public static byte SP = 0x20;

    public static byte[] LeadingBytes =
    {
      DLE,
      STX
    };

    public static byte[] TrailingBytes =
    {
      DLE,
      ETX
    };

    #endregion

    public static byte[] StringToByteArray(string value)
    {
      var encoding = Encoding.GetEncoding(28591);
      byte[] bytes = encoding.GetBytes(value);
      return bytes.ToArray();
    }

    public static string ByteArrayToString(byte[] value, int offset)
    {
      // Decodes from offset to the end of the array; an offset beyond the length throws.
      return Encoding.GetEncoding(28591).GetString(value, offset, value.Length - offset);
    }
  }
}
