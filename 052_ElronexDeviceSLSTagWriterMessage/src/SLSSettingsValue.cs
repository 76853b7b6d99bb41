/*
 * Provides ValueConverter, which turns an int into a four-byte array and back in the machine's
 * byte order, and HashBuilder, which collects values as text and hashes the result.
 */
using System.Text;

namespace Elronex.Device.SLS.TagWriter.Messages
{

    internal static class ValueConverter
    {
        internal static int GetInt(byte[] value)
        {
            // Null gives 0; otherwise the first four bytes are read, so the array needs at least
            // four bytes.
            return value == null ? 0 : System.BitConverter.ToInt32(value, 0);
        }

        internal static byte[] GetBytes(int value)
        {
            var bytes = System.BitConverter.GetBytes(value);
            var fullArray = new byte[4];
            // BitConverter.GetBytes(int) returns four bytes, so startIndex is 0 and the loop
            // copies them straight across. On a little-endian machine, 1 becomes {1, 0, 0, 0}.
            var startIndex = fullArray.Length - bytes.Length;
            for (var i = 0; i < bytes.Length; i++) {
                fullArray[startIndex + i] = bytes[i];
            }
            return fullArray;
        }
    }

    internal class HashBuilder
    {
        private readonly StringBuilder _stringBuilder = new StringBuilder();

        internal HashBuilder Append(object value)
        {
            _stringBuilder.Append(value);
            return this;
        }

        internal HashBuilder Append(SLSSettingsValueInt settingsValue)
        {
            if (settingsValue == null) {
                // A null settings value adds the text "null" through the object overload.
                Append("null");
            }
            else {
                // The runtime type is written before the value, so values of different runtime
                // types that print alike still produce different text.
                _stringBuilder.Append(settingsValue.GetType());
                _stringBuilder.Append(settingsValue.value);
            }
            return this;
        }

        public override int GetHashCode()
        {
            return _stringBuilder.ToString().GetHashCode();
        }

    }
}
