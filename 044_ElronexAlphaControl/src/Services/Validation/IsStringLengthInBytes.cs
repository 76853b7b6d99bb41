/*
 * Limits the size of a string after conversion to bytes by MessageHelper.StringToByteArray, so the
 * count depends on that conversion and not on the character count. Null fails. The limit is
 * inclusive and defaults to 0.
 */
using System;
using Elronex.AlphaControl.Properties;
using Elronex.Device.TagWriter.Messages;

namespace Elronex.AlphaControl.Services.Validation
{
    public class IsStringLengthInBytes : Validation<string>
    {
        private readonly int _length;
        private readonly string _validationMessage;

        public IsStringLengthInBytes()
        {
        }

        public IsStringLengthInBytes(int length)
        {
            _length = length;
        }

        public IsStringLengthInBytes(string validationMessage)
        {
            _validationMessage = validationMessage;
        }

        public IsStringLengthInBytes(int length, string validationMessage)
        {
            _length = length;
            _validationMessage = validationMessage;
        }

        protected override bool InternalValidate(string value)
        {
            // The byte array is built on every check and only its Length is compared with the
            // limit.
            return value != null && MessageHelper.StringToByteArray(value).Length <= _length;
        }

        public override string ValidationMessage
        {
            get { return _validationMessage ?? String.Format(Resources.ValidationErrorStringLengthInBytes, _length); }
        }
    }
}
