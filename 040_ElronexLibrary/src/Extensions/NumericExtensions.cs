/*
 * Formats integers as hexadecimal text and tests or clamps them against an inclusive range. ToHex
 * pads to an even digit count so the text splits into whole bytes, which ToHexAddress then groups
 * into colon-separated pairs.
 */
using System.Linq;
using System.Text;

namespace Elronex.Library.Extensions
{
    public static class NumericExtensions
    {
        public static string ToHex(this int value)
        {
            string hex = string.Format("{0:x2}", value);
            // The x2 format gives at least two lowercase digits; an odd count gets a leading zero,
            // so 0x123 becomes 0123.
            if (hex.Length == 0 || hex.Length % 2 == 0)
                return hex;
            return "0" + hex;
        }

        public static string ToHexString(this int value)
        {
            return string.Format("0x{0:X}", value);
        }

        public static bool IsInRange(this int value, int lowerRange, int upperRange)
        {
            return value >= lowerRange && value <= upperRange;
        }

        public static int ClipToRange(this int value, int lowerRange, int upperRange)
        {
            if (value < lowerRange)
                return lowerRange;
            if (value > upperRange)
                return upperRange;
            return value;
        }

        public static string ToHex(this long value)
        {
            string hex = string.Format("{0:X2}", value);
            if (hex.Length == 0 || hex.Length % 2 == 0)
                return hex;
            return "0" + hex;
        }

        /// <summary>
        /// For example 0x1A2B3 gives 01A2B3 from ToHex and then 01:A2:B3.
        /// </summary>
        public static string ToHexAddress(this long value)
        {
            var completeHex = value.ToHex();
            var tmpHex = new StringBuilder();
            bool? first = null;
            foreach (var character in completeHex)
            {
                if (first == true)
                    tmpHex.Append(':');
                if (first == null)
                    first = true;
                tmpHex.Append(character);
                // The flag flips after each digit, so a colon goes before every second digit from
                // the third on.
                first = !first;
            }
            return tmpHex.ToString();
        }
    }
}
