/*
 * Label-character helpers. IsLowerAscii tests for a–z, and ToUpper subtracts 0x20, the gap between
 * ASCII lower- and upper-case letters, which gives the right result only inside that range.
 */
namespace Elronex.Stellar.Data
{
    public static class DeviceAsciiMapping
    {
        public static void ToUpper(ref char labelChar)
        {
            labelChar = (char)(labelChar - 0x20);
        }

        public static bool IsLowerAscii(char labelChar)
        {
            return (labelChar >= 'a') && (labelChar <= 'z');
        }
    }
}
