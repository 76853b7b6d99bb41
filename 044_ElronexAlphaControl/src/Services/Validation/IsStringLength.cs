/*
 * Requires a non-null string whose character count does not exceed the limit. A null value fails.
 * With the parameterless or message-only constructor the limit stays 0, so only the empty string
 * passes.
 */
using System;
using Elronex.AlphaControl.Properties;

namespace Elronex.AlphaControl.Services.Validation
{
    public class IsStringLength : Validation<string>
    {
        private readonly int _length;
        private readonly string _validationMessage;

        public IsStringLength()
        {
        }

        public IsStringLength(int length)
        {
            _length = length;
        }

        public IsStringLength(string validationMessage)
        {
            _validationMessage = validationMessage;
        }

        public IsStringLength(int length, string validationMessage)
        {
            _length = length;
            _validationMessage = validationMessage;
        }

        protected override bool InternalValidate(string value)
        {
            // Inclusive limit: with length 5, "abcde" passes and "abcdef" fails.
            return value != null && value.Length <= _length;
        }

        public override string ValidationMessage
        {
            get 
            { 
                return (_validationMessage 
                    ?? String.Format(Resources.ValidationErrorStringLength, _length)); 
            }
        }
    }
}
