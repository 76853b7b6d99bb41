/*
 * Passes null or empty input, and otherwise requires a case-insensitive match of the stored
 * pattern. The pattern is not anchored for you, so without ^ and $ a match anywhere in the value
 * is enough.
 */
using System.Text.RegularExpressions;
using Elronex.AlphaControl.Properties;

namespace Elronex.AlphaControl.Services.Validation
{
    public class MatchRegularExpression : Validation<string>
    {
        private readonly string _regEx;
        private readonly string _validationMessage;

        public MatchRegularExpression(string regEx)
        {
            _regEx = regEx;
        }

        public MatchRegularExpression(string regEx, string validationMessage)
        {
            _regEx = regEx;
            _validationMessage = validationMessage;
        }

        protected override bool InternalValidate(string value)
        {
            return string.IsNullOrEmpty(value) || Regex.IsMatch(value, _regEx, RegexOptions.IgnoreCase);
        }

        public override string ValidationMessage
        {
            // The default message embeds the raw pattern text.
            get { return (_validationMessage ?? string.Format(Resources.ValidationErrorRegularExpression, _regEx)); }
        }
    }
}
