/*
 * Translates single-byte label characters between the device's codes and the host's codes, and
 * tests characters for Cyrillic text. AdjustCyrillicByteFromDevice rewrites device bytes
 * 0xe0–0xfe, the same range IsCyrillicByte accepts. AdjustCyrillicByteForSend maps the other way,
 * reversing most of those rewrites and handing every byte it does not list to
 * DeviceLabelEncodingHelper.AdjustDefaultByteForSend. Both methods change the byte in place
 * through a ref parameter. The char helpers work on Unicode code points, where ToUpper shifts a
 * lower-case letter in the range IsLowerCyrillic checks down into the range IsUpperCyrillic
 * checks.
 */
namespace Elronex.Stellar.Data
{
    public static class DeviceCyrillicMapping
    {
        /// <summary>
        /// Each of the 31 bytes from 0xe0 to 0xfe maps to a distinct byte, all in 0xc1–0xdf except
        /// 0xfa, which maps to 0xa8; 0xff and every byte below 0xe0 pass through unchanged.
        /// </summary>
        public static void AdjustCyrillicByteFromDevice(ref byte deviceByte)
        {
            switch (deviceByte)
            {
                case (byte) 0xe0:
                    deviceByte = 0xc1;
                    break;

                case (byte) 0xe1:
                    deviceByte = 0xd7;
                    break;

                case (byte) 0xe2:
                    deviceByte = 0xc4;
                    break;

                case (byte) 0xe3:
                    deviceByte = 0xdd;
                    break;

                case (byte) 0xe4:
                    deviceByte = 0xd4;
                    break;

                case (byte) 0xe5:
                    deviceByte = 0xcb;
                    break;

                case (byte) 0xe6:
                    deviceByte = 0xcc;
                    break;

                case (byte) 0xe7:
                    deviceByte = 0xcd;
                    break;

                case (byte) 0xe8:
                    deviceByte = 0xd0;
                    break;

                case (byte) 0xe9:
                    deviceByte = 0xd1;
                    break;

                case (byte) 0xea:
                    deviceByte = 0xc3;
                    break;

                case (byte) 0xeb:
                    deviceByte = 0xc8;
                    break;

                case (byte) 0xec:
                    deviceByte = 0xca;
                    break;

                case (byte) 0xed:
                    deviceByte = 0xd5;
                    break;

                case (byte) 0xee:
                    deviceByte = 0xcf;
                    break;

                case (byte) 0xef:
                    deviceByte = 0xd8;
                    break;

                case (byte) 0xf0:
                    deviceByte = 0xd9;
                    break;

                case (byte) 0xf1:
                    deviceByte = 0xc9;
                    break;

                case (byte) 0xf2:
                    deviceByte = 0xdc;
                    break;

                case (byte) 0xf3:
                    deviceByte = 0xd2;
                    break;

                case (byte) 0xf4:
                    deviceByte = 0xd6;
                    break;

                case (byte) 0xf5:
                    deviceByte = 0xc2;
                    break;

                case (byte) 0xf6:
                    deviceByte = 0xdf;
                    break;

                case (byte) 0xf7:
                    deviceByte = 0xc5;
                    break;

                case (byte) 0xf8:
                    deviceByte = 0xda;
                    break;

                case (byte) 0xf9:
                    deviceByte = 0xdb;
                    break;

                case (byte) 0xfa:
                    deviceByte = 0xa8;
                    break;

                case (byte) 0xfb:
                    deviceByte = 0xde;
                    break;

                case (byte) 0xfc:
                    deviceByte = 0xc7;
                    break;

                case (byte) 0xfd:
                    deviceByte = 0xc6;
                    break;

                case (byte) 0xfe:
                    deviceByte = 0xd3;
                    break;
            }
        }

        /// <summary>
        /// Maps 0xc0–0xdf, 0xa8 and 0xb8 to device codes. For each byte
        /// AdjustCyrillicByteFromDevice produces, this gives back the original device byte, except
        /// 0xd0, 0xd1 and, when forSmallDigits is true, 0xd3.
        /// </summary>
        public static void AdjustCyrillicByteForSend(ref byte labelByte, bool forSmallDigits)
        {
            switch (labelByte)
            {
                // AdjustCyrillicByteFromDevice never produces 0xc0, and it is sent as 0x41, below
                // the 0xe0–0xfe device range; 0xce further down is handled the same way, going out
                // as 0x4f.
                case (byte) 0xc0:
                    labelByte = (byte) 0x41;
                    break;

                case (byte) 0xc1:
                    labelByte = (byte) 0xe0;
                    break;

                case (byte) 0xc2:
                    labelByte = (byte) 0xf5;
                    break;

                case (byte) 0xc3:
                    labelByte = (byte) 0xea;
                    break;

                case (byte) 0xc4:
                    labelByte = (byte) 0xe2;
                    break;

                case (byte) 0xc5:
                    labelByte = (byte) 0xf7;
                    break;

                case (byte) 0xc6:
                    labelByte = (byte) 0xfd;
                    break;

                case (byte) 0xc7:
                    labelByte = (byte) 0xfc;
                    break;

                case (byte) 0xc8:
                    labelByte = (byte) 0xeb;
                    break;

                case (byte) 0xc9:
                    labelByte = (byte) 0xf1;
                    break;

                case (byte) 0xca:
                    labelByte = (byte) 0xec;
                    break;

                case (byte) 0xcb:
                    // Written in decimal: 229 is 0xe5, the device byte that
                    // AdjustCyrillicByteFromDevice maps to 0xcb, so this pair round-trips.
                    labelByte = (byte)229;
                    break;

                case (byte) 0xcc:
                    labelByte = (byte) 0xe6;
                    break;

                case (byte) 0xcd:
                    labelByte = (byte)0xe7;
                    break;

                case (byte) 0xce:
                    labelByte = (byte) 0x4f;
                    break;

                case (byte) 0xcf:
                    labelByte = (byte)0xee;
                    break;

                // 0xd0 and the next case, 0xd1, come from device bytes 0xe8 and 0xe9 but are sent
                // as 0x50 and 0x43, so a label that is read and written back changes those bytes.
                case (byte) 0xd0:
                    labelByte = (byte) 0x50;
                    break;

                case (byte) 0xd1:
                    labelByte = (byte) 0x43;
                    break;

                case (byte) 0xd2:
                    labelByte = (byte)0xf3;
                    break;

                // With forSmallDigits the byte goes out as 0x59; otherwise it goes out as 0xfe,
                // the device byte that maps back to 0xd3.
                case (byte) 0xd3:
                    if (forSmallDigits) labelByte = (byte)0x59; else labelByte = (byte)0xfe;
                    break;

                case (byte) 0xd4:
                    labelByte = (byte) 0xe4;
                    break;

                case (byte) 0xd5:
                    labelByte = (byte) 0xed;
                    break;

                case (byte) 0xd6:
                    labelByte = (byte) 0xf4;
                    break;

                case (byte) 0xd7:
                    labelByte = (byte) 0xe1;
                    break;

                case (byte) 0xd8:
                    labelByte = (byte) 0xef;
                    break;

                case (byte) 0xd9:
                    labelByte = (byte)0xf0;
                    break;

                case (byte) 0xda:
                    labelByte = (byte) 0xf8;
                    break;

                case (byte) 0xdb:
                    labelByte = (byte)0xf9;
                    break;

                case (byte) 0xdc:
                    labelByte = (byte) 0xf2;
                    break;

                case (byte) 0xdd:
                    labelByte = (byte) 0xe3;
                    break;

                case (byte) 0xde:
                    labelByte = (byte) 0xfb;
                    break;

                case (byte) 0xdf:
                    labelByte = (byte) 0xf6;
                    break;

                // Both 0xb8 and 0xa8 go out as 0xfa, and 0xfa comes back from the device as 0xa8,
                // so 0xb8 reads back as 0xa8 after a round trip.
                case (byte) 0xb8:
                    labelByte = (byte) 0xfa;
                    break;

                case (byte) 0xa8:
                    labelByte = (byte) 0xfa;
                    break;

                // Every byte without a case here is left to
                // DeviceLabelEncodingHelper.AdjustDefaultByteForSend: all bytes below 0xa8, those
                // from 0xa9 to 0xbf other than 0xb8, and 0xe0–0xff.
                default:
                    DeviceLabelEncodingHelper.AdjustDefaultByteForSend(ref labelByte);
                    break;
            }
        }

        /// <summary>
        /// Subtracts 0x20 without checking; for example, U+0430 becomes U+0410, and only chars that
        /// IsLowerCyrillic accepts land in the IsUpperCyrillic range.
        /// </summary>
        public static void ToUpper(ref char labelChar)
        {
            labelChar = (char)(labelChar - 0x20);
        }

        /// <summary>
        /// Covers exactly the bytes AdjustCyrillicByteFromDevice rewrites; 0xff is outside it.
        /// </summary>
        public static bool IsCyrillicByte(byte labelByte)
        {
            return (labelByte >= (byte) 0xe0) && (labelByte <= (byte) 0xfe);
        }

        /// <summary>
        /// Spans U+0410–U+042F, 32 code points; code points outside this block, such as
        /// U+0400–U+040F, are not counted.
        /// </summary>
        public static bool IsUpperCyrillic(char labelChar)
        {
            return (labelChar >= '\x0410') && (labelChar <= '\x042f');
        }

        /// <summary>
        /// Spans U+0430–U+044F, exactly 0x20 above the upper-case range, which is what lets ToUpper
        /// subtract 0x20.
        /// </summary>
        public static bool IsLowerCyrillic(char labelChar)
        {
            return (labelChar >= '\x0430') && (labelChar <= '\x044f');
        }
    }
}
