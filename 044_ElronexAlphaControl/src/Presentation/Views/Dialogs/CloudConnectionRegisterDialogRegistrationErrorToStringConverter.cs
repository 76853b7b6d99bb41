namespace Elronex.AlphaControl.Presentation.Views.Dialogs
{
    using System;
    using System.Globalization;
    using System.Windows.Data;
    using Elronex.AlphaControl.Application.ViewModels.Dialogs;
    using Elronex.AlphaControl.Properties;

    /// <summary>
    /// Converts registration errors to their localized string value.
    /// </summary>
    public class CloudConnectionRegisterDialogRegistrationErrorToStringConverter : IValueConverter
    {
        #region IValueConverter Members

        /// <summary>
        /// Converts the specified registration error to a localized string.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="targetType">Type of the target.</param>
        /// <param name="parameter">The parameter.</param>
        /// <param name="culture">The culture.</param>
        /// <returns>The string value of the setup process</returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            try
            {
                // Unboxing throws for a null value or for any boxed type other than this enum. The
                // catch below turns those cases into the generic message.
                switch ((CloudConnectionRegisterDialogRegistrationError)value)
                {
                    case CloudConnectionRegisterDialogRegistrationError.AlreadyRegistered:
                        return Resources.CloudConnectionRegisterFailedAlreadyRegisteredMessageContent;

                    case CloudConnectionRegisterDialogRegistrationError.Expired:
                        return Resources.CloudConnectionRegisterFailedExpiredMessageContent;

                    case CloudConnectionRegisterDialogRegistrationError.InvalidCredentials:
                        return Resources.CloudConnectionRegisterFailedInvalidCredentialsMessageContent;

                    case CloudConnectionRegisterDialogRegistrationError.Timeout:
                        return Resources.CloudConnectionRegisterFailedTimeoutMessageContent;

                    // Any other enum member, including values added later, falls back to the
                    // generic failure text.
                    default:
                        return Resources.CloudConnectionRegisterFailedGenericMessageContent;
                }
            }
            catch
            {
                // The binding always gets a displayable string, so a bad or missing value never
                // surfaces as a binding error in the dialog.
                return Resources.CloudConnectionRegisterFailedGenericMessageContent;
            }
        }

        /// <summary>
        /// Not supported.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="targetType">Type of the target.</param>
        /// <param name="parameter">The parameter.</param>
        /// <param name="culture">The culture.</param>
        /// <returns>Not supported.</returns>
        /// <exception cref="T:System.NotSupportedException">Not supported.</exception>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // This converter works one way only. Bindings that use it must not write back to the
            // source, or this throws.
            throw new NotSupportedException();
        }
        #endregion
    }
}
