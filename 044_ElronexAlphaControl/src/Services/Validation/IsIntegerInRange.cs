/*
 * Checks an int against inclusive bounds; the defaults are 0 and Int32.MaxValue. The message fills
 * the bounds into the resource format as decimal numbers.
 */
using System;
using Elronex.AlphaControl.Properties;

namespace Elronex.AlphaControl.Services.Validation
{
    public class IsIntegerInRange : Validation<int>
    {
        private readonly int _min;

        private readonly int _max = Int32.MaxValue;

        public IsIntegerInRange()
        {
        }

        public IsIntegerInRange(int min, int max)
        {
            _min = min;
            _max = max;
        }

        protected override bool InternalValidate(int value)
        {
            return value >= _min && value <= _max;
        }

        public override string ValidationMessage
        {
            get { return string.Format(Resources.ValidationErrorNumericRange, _min, _max); }
        }
    }
}
