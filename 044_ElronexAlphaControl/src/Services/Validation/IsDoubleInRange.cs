/*
 * Validates that a double lies within inclusive bounds. With min 1 and max 5, the value 5 passes
 * and 5.1 fails.
 */
namespace Elronex.AlphaControl.Services.Validation
{
    public class IsDoubleInRange : Validation<double>
    {
        /// <summary>
        /// The parameterless constructor keeps min at 0 and max at this value, so negative values
        /// fail.
        /// </summary>
        private readonly double _max = double.MaxValue;

        private readonly double _min;

        public IsDoubleInRange()
        {
        }

        public IsDoubleInRange(double min, double max)
        {
            _min = min;
            _max = max;
        }

        protected override bool InternalValidate(double value)
        {
            // NaN fails both comparisons and is rejected.
            return value >= _min && value <= _max;
        }

        public override string ValidationMessage
        {
            get
            {
                return string.Format(Properties.Resources.ValidationErrorNumericRange, _min, _max);
            }
        }
    }
}
