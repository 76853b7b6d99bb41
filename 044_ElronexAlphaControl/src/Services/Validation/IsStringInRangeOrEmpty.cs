/*
 * Like IsStringInRange, but null or empty text is also accepted. Numeric text must lie within the
 * inclusive bounds, which default to 0 and Int32.MaxValue.
 */
using System;
using Elronex.AlphaControl.Properties;

namespace Elronex.AlphaControl.Services.Validation
{
    public class IsStringInRangeOrEmpty : Validation<string>
    {
        private readonly int _min;
        private readonly string _validationMessage;

        private readonly int _max = Int32.MaxValue;

        public IsStringInRangeOrEmpty()
        {
        }

        public IsStringInRangeOrEmpty(int min, int max)
        {
            _min = min;
            _max = max;
        }

        public IsStringInRangeOrEmpty(string validationMessage)
        {
            _validationMessage = validationMessage;
        }

        public IsStringInRangeOrEmpty(int min, int max, string validationMessage)
        {
            _min = min;
            _max = max;
            _validationMessage = validationMessage;
        }

        protected override bool InternalValidate(string value)
        {
            int intValue;
            // A parsed number decides the result by range alone; for example, "150" with bounds
            // 1..100 fails.
            if (Int32.TryParse(value, out intValue))
                return intValue >= _min && intValue <= _max;

            // Only reached when parsing fails: "" and null pass, while "abc" or a lone space
            // fails.
            return String.IsNullOrEmpty(value);
        }

        public override string ValidationMessage
        {
            get { return (_validationMessage ?? String.Format(Resources.ValidationErrorNumericRange, _min, _max)); }
        }
    }
}
