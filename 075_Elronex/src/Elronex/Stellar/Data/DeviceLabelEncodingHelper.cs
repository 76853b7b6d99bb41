/*
 * Picks one of four label encodings for a sequence of bytes or chars and applies the matching
 * per-byte conversions for receiving from and sending to the device. Detection runs a per-element
 * classifier, supplied through the GuessEncodingFromPrimitive delegate, and stops at the first
 * Greek or Cyrillic element. The result maps to a System.Text.Encoding. The same Encodings value
 * selects, in AdjustBytesFromDevice and AdjustBytesForSend, which mapping class converts each
 * byte. AdjustChars separately uppercases chars in place.
 */
namespace Elronex.Stellar.Data
{
    public static class DeviceLabelEncodingHelper
    {
        /// <summary>
        /// Classifies one scanned element. The target method unboxes it, so a boxed byte must go to
        /// GuessEncodingFromByte and a boxed char to GuessEncodingFromChar.
        /// </summary>
        public delegate Encodings GuessEncodingFromPrimitive(object primitive);

        public enum Encodings
        {
            IsCyrillic1251,
            IsGreek,
            IsWestEuropean1252,
            IsASCII
        }

        /// <summary>
        /// Uppercases each char of the array in place. A null array throws NullReferenceException
        /// at chars.Length.
        /// </summary>
        public static void AdjustChars(char[] chars)
        {
            for (var pos = 0; pos < chars.Length; ++pos)
            {
                AdjustChar(ref chars[pos]);
            }
        }

        /// <summary>
        /// Checks families in a fixed order (Cyrillic, Greek, West European, ASCII) and stops at
        /// the first that claims the char. A family leaves its capitals alone and converts its
        /// lowercase letters with its own ToUpper. Chars no family claims stay unchanged.
        /// </summary>
        private static void AdjustChar(ref char labelChar)
        {
            if (DeviceCyrillicMapping.IsUpperCyrillic(labelChar)) return;
            if (DeviceCyrillicMapping.IsLowerCyrillic(labelChar))
            {
                DeviceCyrillicMapping.ToUpper(ref labelChar);
                return;
            }
            if (DeviceGreekMapping.IsUpperGreek(labelChar)) return;
            if (DeviceGreekMapping.IsLowerGreek(labelChar))
            {
                DeviceGreekMapping.ToUpper(ref labelChar);
                return;
            }
            if (DeviceWestEuropean1252Mapping.IsUpperWestEuropean1252(labelChar)) return;
            if (DeviceWestEuropean1252Mapping.IsLowerWestEuropean1252(labelChar))
            {
                DeviceWestEuropean1252Mapping.ToUpper(ref labelChar);
                return;
            }
            if (DeviceAsciiMapping.IsLowerAscii(labelChar))
            {
                DeviceAsciiMapping.ToUpper(ref labelChar);
            }
        }

        /// <summary>
        /// For IsASCII no case matches in AdjustByteFromDevice, so received bytes stay as they are.
        /// </summary>
        public static void AdjustBytesFromDevice(byte[] bytes, Encodings foundEncoding)
        {
            for (var pos = 0; pos < bytes.Length; ++pos)
            {
                AdjustByteFromDevice(ref bytes[pos], foundEncoding);
            }
        }

        public static void AdjustBytesForSend(byte[] bytes, Encodings foundEncoding)
        {
            for (var pos = 0; pos < bytes.Length; ++pos)
            {
                AdjustByteForSend(ref bytes[pos],  foundEncoding);
            }
        }

        private static void AdjustByteFromDevice(ref byte deviceByte, Encodings foundEncoding)
        {
            switch (foundEncoding)
            {
                case Encodings.IsCyrillic1251:
                    DeviceCyrillicMapping.AdjustCyrillicByteFromDevice(ref deviceByte);
                    break;

                case Encodings.IsGreek:
                    DeviceGreekMapping.AdjustGreekByteFromDevice(ref deviceByte);
                    break;

                case Encodings.IsWestEuropean1252:
                    DeviceWestEuropean1252Mapping.AdjustWestEuropean1252ByteFromDevice(ref deviceByte);
                    break;
            }
        }

        /// <summary>
        /// Unlike the receive path, ASCII is not a pass-through here: it goes to the default rules,
        /// which uppercase letters and blank unsupported bytes.
        /// </summary>
        private static void AdjustByteForSend(ref byte labelByte, Encodings foundEncoding)
        {
            switch (foundEncoding)
            {
                case Encodings.IsCyrillic1251:
                    DeviceCyrillicMapping.AdjustCyrillicByteForSend(ref labelByte, true);
                    break;

                case Encodings.IsGreek:
                    DeviceGreekMapping.AdjustGreekByteForSend(ref labelByte);
                    break;

                case Encodings.IsWestEuropean1252:
                    DeviceWestEuropean1252Mapping.AdjustWestEuropean1252ByteForSend(ref labelByte);
                    break;

                default:
                    AdjustDefaultByteForSend(ref labelByte);
                    break;
            }
        }

        /// <summary>
        /// Keeps 45–58 and capitals 65–90, and uppercases 97–122 by subtracting 32 (e.g. 'b' 98 →
        /// 'B' 66). It also keeps 37 and 63 and writes a space (32) for everything else.
        /// </summary>
        public static void AdjustDefaultByteForSend(ref byte labelByte)
        {
            if (labelByte >= 45 && labelByte <= 58) return;
            if (labelByte >= 65 && labelByte <= 90) return;
            if (labelByte >= 97 && labelByte <= 122)
            {
                labelByte -= 32;
                return;
            }
            // This runs after the lowercase check, so only 91–96 and 123–191 reach it. Bytes
            // 192–255 fall through to the final space as well.
            if (labelByte > 90 && labelByte < 192)
            {
                labelByte = 32;
                return;
            }
            switch (labelByte)
            {
                case 37:
                case 63:
                    return;
            }
            labelByte = 32;
        }

        /// <summary>
        /// Greek is tested first, so any byte 0–23 counts as Greek whatever the other ranges say. A
        /// non-null object that is not a boxed byte makes the unboxing cast throw
        /// InvalidCastException.
        /// </summary>
        public static Encodings GuessEncodingFromByte(object primitive)
        {
            if (primitive == null) return Encodings.IsASCII;
            var data = (byte) primitive;
            if (DeviceGreekMapping.IsGreekByte(data)) return Encodings.IsGreek;
            if (DeviceCyrillicMapping.IsCyrillicByte(data)) return Encodings.IsCyrillic1251;
            if (DeviceWestEuropean1252Mapping.IsWestEuropean1252Byte(data)) return Encodings.IsWestEuropean1252;
            return Encodings.IsASCII;
        }

        /// <summary>
        /// Cyrillic is tested before Greek here, and accented Greek capitals count as Greek through
        /// IsLowerGreek.
        /// </summary>
        public static Encodings GuessEncodingFromChar(object primitive)
        {
            if (primitive == null) return Encodings.IsASCII;
            var data = (char) primitive;
            if (DeviceCyrillicMapping.IsUpperCyrillic(data)) return Encodings.IsCyrillic1251;
            if (DeviceCyrillicMapping.IsLowerCyrillic(data)) return Encodings.IsCyrillic1251;
            if (DeviceGreekMapping.IsUpperGreek(data)) return Encodings.IsGreek;
            if (DeviceGreekMapping.IsLowerGreek(data)) return Encodings.IsGreek;
            if (DeviceWestEuropean1252Mapping.IsUpperWestEuropean1252(data)) return Encodings.IsWestEuropean1252;
            if (DeviceWestEuropean1252Mapping.IsLowerWestEuropean1252(data)) return Encodings.IsWestEuropean1252;
            return Encodings.IsASCII;
        }

        /// <summary>
        /// Returns true only for Cyrillic or Greek, which stops the scan. West European just sets
        /// its flag, so a later Greek or Cyrillic element can still win; ASCII changes nothing.
        /// </summary>
        private static bool GuessEncoding(Encodings foundEncoding, ref bool foundGreek, ref bool foundCyrillic, ref bool foundWest)
        {
            switch (foundEncoding)
            {
                case Encodings.IsCyrillic1251:
                    foundCyrillic = true;
                    return true;
                case Encodings.IsGreek:
                    foundGreek = true;
                    return true;
                case Encodings.IsWestEuropean1252:
                    foundWest = true;
                    break;
            }
            return false;
        }

        private static void GuessEncodingLoop(System.Collections.IEnumerable foundData, GuessEncodingFromPrimitive guessEncodingFrom, ref bool foundGreek, ref bool foundCyrillic, ref bool foundWest)
        {
            foreach (var entry in foundData)
            {
                if (GuessEncoding(guessEncodingFrom(entry),
                        ref foundGreek, ref foundCyrillic, ref foundWest)) break;
            }
        }

        private static Encodings GuessEncodingFromData(System.Collections.IEnumerable foundData, GuessEncodingFromPrimitive guessEncodingFrom)
        {
            var foundGreek = false;
            var foundCyrillic = false;
            var foundWest = false;
            GuessEncodingLoop(foundData, guessEncodingFrom, ref foundGreek, ref foundCyrillic, ref foundWest);
            // Example: for elements classified West, West, Greek, Cyrillic, the loop stops at the
            // third, so the result is IsGreek. An empty sequence yields IsASCII.
            if (foundCyrillic) return Encodings.IsCyrillic1251;
            if (foundGreek) return Encodings.IsGreek;
            if (foundWest) return Encodings.IsWestEuropean1252;
            return Encodings.IsASCII;
        }

        /// <summary>
        /// Returns both the Encodings value, through the out parameter, and the matching
        /// System.Text.Encoding. GetEncoding throws if code page 1251, ISO-8859-7 or 1252 is
        /// unavailable on the running platform.
        /// </summary>
        public static System.Text.Encoding GuessEncodingFromData(System.Collections.IEnumerable foundData, GuessEncodingFromPrimitive guessEncodingFrom, out Encodings foundEncoding)
        {
            foundEncoding = GuessEncodingFromData(foundData, guessEncodingFrom);
            switch (foundEncoding)
            {
                case Encodings.IsCyrillic1251:
                    return System.Text.Encoding.GetEncoding(1251);
                case Encodings.IsGreek:
                    return System.Text.Encoding.GetEncoding("ISO-8859-7");
                case Encodings.IsWestEuropean1252:
                    return System.Text.Encoding.GetEncoding(1252);
                default:
                    return System.Text.Encoding.ASCII;
            }
        }
    }
}
