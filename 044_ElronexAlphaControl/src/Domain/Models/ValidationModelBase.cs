/*
 * Implements IDataErrorInfo on top of a change-notifying base by delegating to an optional
 * validation helper: Error validates every rule, the indexer validates one property, and both
 * return an empty string when no helper is set.
 */
using System.ComponentModel;
using Elronex.AlphaControl.Services.Validation;

namespace Elronex.AlphaControl.Domain.Models
{
    public class ValidationModelBase : Caliburn.Micro.PropertyChangedBase, IDataErrorInfo
    {
        protected IValidationHelper _validation;

        public string Error
        {
            get
            {
                if (_validation != null)
                {
                    // Validate runs before the errors are read, so the text reflects current
                    // values.
                    _validation.Validate();
                    return _validation.GetErrorsAsString();
                }

                return string.Empty;
            }
        }

        public string this[string columnName]
        {
            get
            {
                if (_validation != null)
                {
                    _validation.Validate(columnName);
                    return _validation.GetErrorsAsString(columnName);
                }

                return string.Empty;
            }
        }
    }
}
