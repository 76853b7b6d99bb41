/*
 * Strings must contain at least one non-whitespace character; any other value passes only when
 * non-null. A custom message replaces the resource text.
 */
using Elronex.AlphaControl.Properties;

namespace Elronex.AlphaControl.Services.Validation
{
    public class IsRequired : IValidation
    {
        private string _validationMessage;

        public IsRequired()
        {
        }

        public IsRequired(string validationMessage)
        {
            _validationMessage = validationMessage;
        }

        public bool Validate(object value)
        {
            // A string of spaces fails here, although a plain null check would accept it.
            if (value is string)
            {
                return !string.IsNullOrWhiteSpace((string)value);
            }

            return value != null;
        }

        public string ValidationMessage
        {
            get { return _validationMessage ?? Resources.ValidationErrorRequired; }
        }
    }
}
