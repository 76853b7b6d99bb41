using System.Text.RegularExpressions;
using Elronex.AlphaControl.Properties;

namespace Elronex.AlphaControl.Services.Validation
{
    public class IsEmail : Validation<string>
    {
        protected override bool InternalValidate(string value)
        {
            return string.IsNullOrEmpty(value) ||Regex.IsMatch(value, @"^[A-Z0-9._%-]+@[A-Z0-9.-]+\.[A-Z]{2,4}$", RegexOptions.IgnoreCase);
        }

        public override string ValidationMessage
        {
            get { return Resources.ValidationErrorInvalidEMail; }
        }
    }
}
