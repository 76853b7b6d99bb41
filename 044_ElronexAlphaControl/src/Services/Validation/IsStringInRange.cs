/*
 * Requires a string that parses as an integer within inclusive bounds (default 0 to
 * Int32.MaxValue). Unlike IsStringInRangeOrEmpty, empty or null input fails.
 */
using System;
using Elronex.AlphaControl.Properties;

namespace Elronex.AlphaControl.Services.Validation
{
    public class IsStringInRange : Validation<string>
    {
        private readonly int _min;
        private readonly string _validationMessage;

        private readonly int _max = Int32.MaxValue;

        public IsStringInRange()
        {
        }

        public IsStringInRange(int min, int max)
        {
            _min = min;
            _max = max;
        }

        public IsStringInRange(string validationMessage)
        {
            _validationMessage = validationMessage;
        }

        public IsStringInRange(int min, int max, string validationMessage)
        {
            _min = min;
            _max = max;
            _validationMessage = validationMessage;
        }

        protected override bool InternalValidate(string value)
        {
            int intValue;
            // Int32.TryParse uses the current culture and integer style: with bounds 1..100, "42"
            // passes while "4.2", "" and "abc" fail.
            return Int32.TryParse(value, out intValue) && intValue >= _min && intValue <= _max;
        }

        public override string ValidationMessage
        {
            get { return (_validationMessage ?? String.Format(Resources.ValidationErrorNumericRange, _min, _max)); }
        }
    }
}
