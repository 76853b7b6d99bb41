/*
 * Wraps a function that returns an error message for a value, where null or whitespace means
 * valid. Validate stores that message, so ValidationMessage holds the text from the most recent
 * Validate call and must be read after it.
 */
using System;

namespace Elronex.AlphaControl.Services.Validation
{
    public class WithCallback<T> : IValidation
    {
        private string _callbackMessage;
        private Func<T, string> _callback;

        public WithCallback(Func<T, string> callback)
        {
            _callback = callback;
        }

        public bool Validate(object value)
        {
            // The cast to T throws for a value of another type, or for null when T is a value
            // type.
            _callbackMessage = _callback((T)value);
            return string.IsNullOrWhiteSpace(_callbackMessage);
        }

        public string ValidationMessage
        {
            get { return _callbackMessage; }
        }
    }
}
