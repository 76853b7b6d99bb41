/*
 * Passes null or empty strings, and otherwise requires the value to end with the configured
 * suffix. Matching is case-insensitive unless the two-argument constructor asks otherwise. The
 * message is fixed English text, not a resource.
 */
using System;

namespace Elronex.AlphaControl.Services.Validation
{
    public class IsStringEmptyOrEndsWith : Validation<string>
    {
        private string _endsWith;
        private bool _caseSensitive;

        public IsStringEmptyOrEndsWith(string endsWith, bool caseSensitive)
        {
            _endsWith = endsWith;
            _caseSensitive = caseSensitive;
        }

        public IsStringEmptyOrEndsWith(string endsWith)
            : this(endsWith, false)
        {
        }

        public override string ValidationMessage
        {
            get
            {
                return
                    String.Format("Must end with {0}", _endsWith);
            }
        }
        protected override bool InternalValidate(string value)
        {
            if (String.IsNullOrEmpty(value))
                return true;

            bool endsWithSuffix = false;
            if (!_caseSensitive)
            {
                // Both sides are lower-cased before comparing, so with suffix ".csv" the value
                // "DATA.CSV" passes.
                endsWithSuffix = value.ToLower().EndsWith(_endsWith.ToLower());
            }
            else
            {
                endsWithSuffix = value.EndsWith(_endsWith);
            }
            return String.IsNullOrEmpty(value) | endsWithSuffix;
        }
    }
}
