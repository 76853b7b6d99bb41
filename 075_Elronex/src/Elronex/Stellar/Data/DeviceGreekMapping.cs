/*
 * Translates Greek label data between the device's byte codes and single-byte values in the
 * 193–217 range, and uppercases Greek chars. AdjustGreekByteFromDevice and AdjustGreekByteForSend
 * are exact inverses over the same 24 pairs. On receive, a byte outside the table passes through
 * unchanged. On send, it falls back to the shared default rules in DeviceLabelEncodingHelper. The
 * char helpers let that helper recognise Greek text and fold lowercase and accented letters to
 * unaccented capitals.
 */
namespace Elronex.Stellar.Data
{
    public static class DeviceGreekMapping
    {
        private const byte AlphaEncoded = 65;
        /// <summary>
        /// Rewrites the byte in place: device codes 1–23 and 65 map to distinct values from 193 to
        /// 217, and 210 is never produced. For example, 2 becomes 215 and 12 becomes 217. Any other
        /// byte, including 0, is left unchanged by the default return.
        /// </summary>
        public static void AdjustGreekByteFromDevice(ref byte deviceByte)
        {
            switch (deviceByte)
            {
                // 65 is the only device code outside 1–23, and it pairs with 193, the lowest value
                // in the range.
                case 65:
                    deviceByte = 193;
                    break;
                case 1:
                    deviceByte = 194;
                    break;
                case 2:
                    deviceByte = 215;
                    break;
                case 3:
                    deviceByte = 196;
                    break;
                case 4:
                    deviceByte = 197;
                    break;
                case 5:
                    deviceByte = 199;
                    break;
                case 6:
                    deviceByte = 195;
                    break;
                case 7:
                    deviceByte = 201;
                    break;
                case 8:
                    deviceByte = 202;
                    break;
                case 9:
                    deviceByte = 203;
                    break;
                case 10:
                    deviceByte = 204;
                    break;
                case 11:
                    deviceByte = 205;
                    break;
                case 12:
                    deviceByte = 217;
                    break;
                case 13:
                    deviceByte = 207;
                    break;
                case 14:
                    deviceByte = 214;
                    break;
                case 15:
                    deviceByte = 208;
                    break;
                case 16:
                    deviceByte = 216;
                    break;
                case 17:
                    deviceByte = 209;
                    break;
                case 18:
                    deviceByte = 211;
                    break;
                case 19:
                    deviceByte = 212;
                    break;
                case 20:
                    deviceByte = 200;
                    break;
                case 21:
                    deviceByte = 213;
                    break;
                case 22:
                    deviceByte = 206;
                    break;
                case 23:
                    deviceByte = 198;
                    break;
                default:
                    return;
            }
        }

        /// <summary>
        /// Reverses AdjustGreekByteFromDevice: each of the 24 values 193–209 and 211–217 goes back
        /// to its device code, e.g. 215 → 2 and 193 → 65.
        /// </summary>
        public static void AdjustGreekByteForSend(ref byte labelByte)
        {
            switch (labelByte)
            {
                case 193:
                    labelByte = 65;
                    break;
                case 194:
                    labelByte = 1;
                    break;
                case 195:
                    labelByte = 6;
                    break;
                case 196:
                    labelByte = 3;
                    break;
                case 197:
                    labelByte = 4;
                    break;
                case 198:
                    labelByte = 23;
                    break;
                case 199:
                    labelByte = 5;
                    break;
                case 200:
                    labelByte = 20;
                    break;
                case 201:
                    labelByte = 7;
                    break;
                case 202:
                    labelByte = 8;
                    break;
                case 203:
                    labelByte = 9;
                    break;
                case 204:
                    labelByte = 10;
                    break;
                case 205:
                    labelByte = 11;
                    break;
                case 206:
                    labelByte = 22;
                    break;
                case 207:
                    labelByte = 13;
                    break;
                case 208:
                    labelByte = 15;
                    break;
                case 209:
                    labelByte = 17;
                    break;
                case 211:
                    labelByte = 18;
                    break;
                case 212:
                    labelByte = 19;
                    break;
                case 213:
                    labelByte = 21;
                    break;
                case 214:
                    labelByte = 14;
                    break;
                case 215:
                    labelByte = 2;
                    break;
                case 216:
                    labelByte = 16;
                    break;
                case 217:
                    labelByte = 12;
                    break;
                // Anything not in the table, including 210, takes the generic send rules, so 'a'
                // (97) still becomes 65 and bytes outside the kept ASCII ranges become a space
                // (32).
                default:
                    DeviceLabelEncodingHelper.AdjustDefaultByteForSend(ref labelByte);
                    break;
            }
        }

        /// <summary>
        /// Returns true for the 14 accented vowels (upper and lower case) and rewrites labelChar to
        /// the matching unaccented capital, e.g. 'ά' becomes 'Α'. For any other char it returns
        /// false and leaves labelChar alone.
        /// </summary>
        private static bool IsSpecialGreek(ref char labelChar)
        {
            switch (labelChar)
            {
                case 'Ά':
                    labelChar = 'Α';
                    break;
                case 'ά':
                    labelChar = 'Α';
                    break;
                case 'Έ':
                    labelChar = 'Ε';
                    break;
                case 'έ':
                    labelChar = 'Ε';
                    break;
                case 'Ή':
                    labelChar = 'Η';
                    break;
                case 'ή':
                    labelChar = 'Η';
                    break;
                case 'Ί':
                    labelChar = 'Ι';
                    break;
                case 'ί':
                    labelChar = 'Ι';
                    break;
                case 'Ό':
                    labelChar = 'Ο';
                    break;
                case 'ό':
                    labelChar = 'Ο';
                    break;
                case 'Ύ':
                    labelChar = 'Υ';
                    break;
                case 'ύ':
                    labelChar = 'Υ';
                    break;
                case 'Ώ':
                    labelChar = 'Ω';
                    break;
                case 'ώ':
                    labelChar = 'Ω';
                    break;
                default:
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Accented vowels are resolved first by IsSpecialGreek, which has already written the
        /// capital when it returns true.
        /// </summary>
        public static void ToUpper(ref char labelChar)
        {
            if (IsSpecialGreek(ref labelChar)) return;
            // Final sigma has no capital of its own; it maps to 'Σ'.
            if (labelChar == 'ς') { labelChar = 'Σ'; return; }
            // Plain lowercase letters sit exactly 32 code points above their capitals, so 'α'
            // (945) becomes 'Α' (913) and 'ω' (969) becomes 'Ω' (937). A char outside that range
            // would be shifted too, so callers check IsLowerGreek first.
            labelChar = (char)(labelChar - 32);
        }

        /// <summary>
        /// Greek device codes are 0–23. The lower-bound test is always true for a byte, so any
        /// value up to 23 qualifies.
        /// </summary>
        public static bool IsGreekByte(byte labelByte)
        {
            return labelByte >= 0 && labelByte <= 23;
        }

        /// <summary>
        /// Covers U+0391 to U+03A9, 'Α' through 'Ω'. The accented capitals lie below this range, so
        /// IsLowerGreek catches them instead.
        /// </summary>
        public static bool IsUpperGreek(char labelChar)
        {
            return labelChar >= 913 && labelChar <= 937;
        }

        public static bool IsLowerGreek(char labelChar)
        {
            // labelChar is a by-value copy here, so IsSpecialGreek's rewrite never reaches the
            // caller and only its true result matters. That is why accented capitals count as
            // lower and get sent through ToUpper.
            if (IsSpecialGreek(ref labelChar)) return true;
            // Covers 'α' (945) through 'ω' (969), which includes final sigma 'ς' (962).
            return labelChar >= 945 && labelChar <= 969;
        }
    }
}
