/*
 * Validators for user-entered settings. Each takes an object, treats anything that is not a
 * non-blank string as empty, and returns either true with failureText null or false with a
 * message. Every numeric check except the version check strips spaces first, so "12 34" is read as
 * "1234". The version check accepts only strings that the SettingsModel version setters can parse.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;

namespace FirmwareEncryptor
{
    public static class ParameterValidationUtils
    {
        public static bool IsValidHexNumberString(object value, out string failureText)
        {
            // A null or non-string value makes numberString null, which IsNullOrWhiteSpace treats
            // as empty.
            var numberString = value as string;
            if (string.IsNullOrWhiteSpace(numberString))
            {
                failureText = "The input number cannot be empty or null.";
                return false;
            }
            // Removing spaces lets grouped input such as "DE AD" validate; a string of only spaces
            // was already rejected above as blank.
            numberString = numberString.Replace(" ", "");
            // Each character is checked on its own as a hex digit, so any length passes, including
            // an odd count: "ABC" returns true.
            for (int i = 0; i < numberString.Length; i++)
            {
                byte temp;
                if (!byte.TryParse(numberString.Substring(i, 1), System.Globalization.NumberStyles.HexNumber, NumberFormatInfo.InvariantInfo, out temp))
                {
                    failureText = "The input number must be able to be converted to a Hex number.";
                    return false;
                }
            }
            failureText = null;
            return true;
        }

        /// <summary>
        /// The whole string must fit in a uint, so "FFFFFFFF" passes while "1FFFFFFFF" overflows
        /// and fails.
        /// </summary>
        public static bool IsValidHexUintString(object value, out string failureText)
        {
            var numberString = value as string;
            if (string.IsNullOrWhiteSpace(numberString))
            {
                failureText = "The input number cannot be empty or null.";
                return false;
            }
            numberString = numberString.Replace(" ", "");
            uint temp;
            if (!uint.TryParse(numberString, System.Globalization.NumberStyles.HexNumber, NumberFormatInfo.InvariantInfo, out temp))
            {
                failureText = "The input number must be able to be converted to a Hex number.";
                return false;
            }
            failureText = null;
            return true;
        }

        /// <summary>
        /// Decimal only, 0 to 65535, so "65536" and "1A" both fail.
        /// </summary>
        public static bool IsValidUshortString(object value, out string failureText)
        {
            var numberString = value as string;
            if (string.IsNullOrWhiteSpace(numberString))
            {
                failureText = "The input number cannot be empty or null.";
                return false;
            }
            numberString = numberString.Replace(" ", "");
            ushort temp;
            if (!ushort.TryParse(numberString, System.Globalization.NumberStyles.Integer, NumberFormatInfo.InvariantInfo, out temp))
            {
                failureText = "The input number must be able to be converted to a ushort number.";
                return false;
            }
            failureText = null;
            return true;
            
        }

        /// <summary>
        /// Same parse as IsValidUshortString; values below 4 are then rejected, so 4 through 65535
        /// pass.
        /// </summary>
        public static bool IsValidMaxPayLoadString(object value, out string failureText)
        {
            var numberString = value as string;
            if (string.IsNullOrWhiteSpace(numberString))
            {
                failureText = "The input number cannot be empty or null.";
                return false;
            }
            numberString = numberString.Replace(" ", "");
            ushort temp;
            if (!ushort.TryParse(numberString, System.Globalization.NumberStyles.Integer, NumberFormatInfo.InvariantInfo, out temp))
            {
                failureText = "The input number must be able to be converted to a ushort number.";
                return false;
            }

            if (temp < 4)
            {
                failureText = "The max payload must be greater than 4.";
                return false;
            }
            failureText = null;
            return true;
        }

        /// <summary>
        /// Major must be 0 to 9, minor 0 to 99 and build 0 to 65535. For example, "1.20.500" passes
        /// and "10.0.0" fails on the major. Exactly three parts are required.
        /// </summary>
        public static bool IsValidVersionFormat(object value, out string failureText)
        {
            var stringValue = value as string;
            if (string.IsNullOrWhiteSpace(stringValue))
            {
                failureText = "Version string string must not be null or empty.";
                return false;
            }
            var versions = stringValue.Split('.');
            if (versions.Length != 3)
            {
                failureText = "Version string is missing a component (should be Major.Minor.Build).";
                return false;
            }
            byte temp;
            if (!byte.TryParse(versions[0], System.Globalization.NumberStyles.Integer, CultureInfo.InvariantCulture, out temp))
            {
                failureText = "The major portion of the version was unable to be converted to a number.";
                return false;    
            }
            if (temp >= 10)
            {
                failureText = "Invalid Major version number (major version must be less than 10).";
                return false;    
            }

            // Major and minor are parsed as bytes, so "1.300.0" fails here as unconvertible rather
            // than reaching the range check.
            if (!byte.TryParse(versions[1], System.Globalization.NumberStyles.Integer, CultureInfo.InvariantCulture, out temp))
            {
                failureText = "The minor portion of the version was unable to be converted to a number.";
                return false;
            }
            if (temp >= 100)
            {
                failureText = "Invalid Minor version number (minor version must be less than 100).";
                return false;
            }
            uint tempUShort;
            if (!uint.TryParse(versions[2], System.Globalization.NumberStyles.Integer, CultureInfo.InvariantCulture, out tempUShort))
            {
                failureText = "The build number portion of the version was unable to be converted to a number.";
                return false;
            }
            // 0x10000 is 65536, the first value that does not fit the ushort build number in
            // SettingsModel. Because the build is parsed as a uint, "1.0.70000" reaches this
            // check.
            if (tempUShort >= 0x10000)
            {
                failureText = "Invalid build number (build number must be less than 65536).";
                return false;
            }
            failureText = null;
            return true;
        }

        /// <summary>
        /// Only a blank name is rejected; the path is not checked for existence or for valid
        /// characters.
        /// </summary>
        public static bool IsValidOutputFilePath(object value, out string failureText)
        {

            var fileName = value as string;
            if (string.IsNullOrWhiteSpace(fileName))
            {
                failureText = "Empty or Null File Name.";
                return false;
            }
            
            failureText = null;
            return true;
        }

        /// <summary>
        /// Unlike GetFileFormat, this compares the extension without lower-casing it, so
        /// "settings.XML" is rejected while "settings.xml" passes.
        /// </summary>
        public static bool IsValidOutputConfigurationFilePath(object value, out string failureText)
        {
            var fileName = value as string;
            string[] exentions = { ".xml", ".config", ".dat", };
            if (string.IsNullOrWhiteSpace(fileName))
            {
                failureText = "A valid file name must be present.";
                return false;
            }
            string extensionName = Path.GetExtension(fileName);
            if (string.IsNullOrWhiteSpace(extensionName))
            {
                failureText = "The file does not have an extension.";
                return false;
            }

            if (!exentions.Contains(extensionName))
            {
                failureText = "The file does not contain a valid extension.  Valid extensions are .xml, .config, and .dat.";
                return false;
            }
            failureText = null;
            return true;
        }
    }
}
