/*
 * Handles bytes and chars 192–255 for the West European 1252 encoding: 192–223 count as capitals
 * and 224–255 as lowercase. Received bytes are not changed.
 */
namespace Elronex.Stellar.Data
{
    public static class DeviceWestEuropean1252Mapping
    {
        public static void AdjustWestEuropean1252ByteFromDevice(ref byte deviceByte)
        {
        }
        
        public static void AdjustWestEuropean1252ByteForSend(ref byte labelByte)
        {
            // Anything else, such as a lowercase 224–255 byte, goes to the default rules and
            // becomes a space.
            if (IsUpperWestEuropean1252((char)labelByte)) return;
            DeviceLabelEncodingHelper.AdjustDefaultByteForSend(ref labelByte);
        }

        public static void ToUpper(ref char labelChar)
        {
            // Lowercase sits 32 above its capital, e.g. 'é' (233) becomes 'É' (201). AdjustChar
            // calls this only after IsLowerWestEuropean1252 has confirmed the range.
            labelChar = (char)(labelChar - 32);
        }

        public static bool IsWestEuropean1252Byte(byte labelByte)
        {
            return labelByte >= 192 && labelByte <= 223;
        }

        public static bool IsUpperWestEuropean1252(char labelChar)
        {
            return labelChar >= 192 && labelChar <= 223;
        }

        public static bool IsLowerWestEuropean1252(char labelChar)
        {
            return labelChar >= 224 && labelChar <= 255;
        }
    }
}
