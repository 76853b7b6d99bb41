/*
 * Implements IDataErrorInfo and a HasErrors flag over an optional validation helper, with virtual
 * hooks so derived models can add child errors and switch per-property validation off.
 */
using System.ComponentModel;
using System.Diagnostics;
using Elronex.AlphaControl.Services.Validation;

namespace Elronex.AlphaControl.Domain.Models
{
    public class ValidationWithChildrenModelBase : Caliburn.Micro.PropertyChangedBase, IDataErrorInfo
    {
        protected IValidationHelper Validation { get; set; }

        /// <summary>
        /// True when the own rules fail or HasChildErrors reports failures; with no helper, only
        /// the child hook counts.
        /// </summary>
        public bool HasErrors
        {
            [DebuggerStepThrough]
            get { return (Validation != null && Validation.HasErrors) || HasChildErrors; }
        }

        protected virtual bool HasChildErrors
        {
            get { return false; }
        }

        protected virtual bool ValidationEnabled
        {
            get { return true; }
        }

        public string Error
        {
            get
            {
                if (Validation != null)
                {
                    // Unlike the indexer, Error runs regardless of ValidationEnabled.
                    Validation.Validate();
                    return Validation.GetErrorsAsString();
                }

                return string.Empty;
            }
        }

        public string this[string columnName]
        {
            [DebuggerStepThrough]
            get
            {
                var message = string.Empty;
                if (Validation != null)
                {
                    if (ValidationEnabled)
                    {
                        Validation.Validate(columnName);
                        message = Validation.GetErrorsAsString(columnName);
                    }
                }

                // Raised after every lookup, even with no helper or with validation switched off,
                // so bindings to HasErrors re-read it whenever a view queries one property's
                // error.
                NotifyOfPropertyChange(() => HasErrors);
                return message;
            }
        }
    }
}
