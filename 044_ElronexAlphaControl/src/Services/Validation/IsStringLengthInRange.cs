/*
 * Requires a non-null string whose length is at least _min and strictly below _max. For example,
 * with bounds 1 and 8, a 7-character string passes, while an empty string and an 8-character
 * string both fail.
 */
using System;
using Elronex.AlphaControl.Properties;

namespace Elronex.AlphaControl.Services.Validation
{
    public class IsStringLengthInRange : Validation<string>
    {
        private readonly int _min;
        private readonly string _validationMessage;
        private int _max;

        public IsStringLengthInRange()
        {
        }

        public IsStringLengthInRange(int min, int max)
        {
            _min = min;
            _max = max;
        }

        public IsStringLengthInRange(string validationMessage)
        {
            _validationMessage = validationMessage;
        }

        public IsStringLengthInRange(int min, int max, string validationMessage)
        {
            _min = min;
            _max = max;
            _validationMessage = validationMessage;
        }

        protected override bool InternalValidate(string value)
        {
            return value != null && value.Length >= _min && value.Length < _max; // Use 'less than' instead of 'less than or equal to' for indexing into fixed length arrays
        }

        public override string ValidationMessage
        {
            // The message receives the raw _min and _max, so its text must express that the upper
            // bound is exclusive.
            get { return (_validationMessage ?? String.Format(Resources.ValidationErrorStringLengthInRange, _min, _max)); }
        }
    }
}
