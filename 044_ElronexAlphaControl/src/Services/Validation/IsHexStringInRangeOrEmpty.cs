/*
 * Validates an optional hexadecimal string against inclusive integer bounds. Null or empty passes;
 * any other text must parse as hex and fall between _min and _max, which default to 0 and
 * Int32.MaxValue.
 */
using System;
using System.Globalization;
using Elronex.AlphaControl.Properties;

namespace Elronex.AlphaControl.Services.Validation
{
    public class IsHexStringInRangeOrEmpty : Validation<string>
    {
        private readonly int _min;
        private readonly string _validationMessage;

        private readonly int _max = Int32.MaxValue;

        public IsHexStringInRangeOrEmpty()
        {
        }

        public IsHexStringInRangeOrEmpty(int min, int max)
        {
            _min = min;
            _max = max;
        }

        public IsHexStringInRangeOrEmpty(string validationMessage)
        {
            _validationMessage = validationMessage;
        }

        public IsHexStringInRangeOrEmpty(int min, int max, string validationMessage)
        {
            _min = min;
            _max = max;
            _validationMessage = validationMessage;
        }

        protected override bool InternalValidate(string value)
        {
            int intValue;
            // HexNumber takes digits without a 0x prefix: "1A" parses to 26 and passes a 0..255
            // range, while "0x1A" fails to parse and, being non-empty, fails.
            if (Int32.TryParse(value, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out intValue))
                return intValue >= _min && intValue <= _max;

            return String.IsNullOrEmpty(value);
        }

        public override string ValidationMessage
        {
            // Bounds are shown as hex with at least two digits, so a 0..255 range reads "00" and
            // "FF".
            get { return _validationMessage ?? String.Format(Resources.ValidationErrorNumericRange, _min.ToString("X2"), _max.ToString("X2")); }
        }
    }
}
