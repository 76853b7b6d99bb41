/*
 * Returns Visible only when the bound registration error equals the enum member named by the
 * converter parameter, so each error element can show itself alone.
 */
namespace Elronex.AlphaControl.Presentation.Views.Dialogs
{
    using System;
    using System.Globalization;
    using System.Windows;
    using System.Windows.Data;

    using Elronex.AlphaControl.Application.ViewModels.Dialogs;

    public class CloudConnectionRegisterDialogRegistrationErrorToVisibilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The value must be this enum; the unboxing cast throws for null or any other type.
            var error = (CloudConnectionRegisterDialogRegistrationError)value;
            // Enum.Parse throws when the parameter string names no member of the enum.
            var errorFromParameter = (CloudConnectionRegisterDialogRegistrationError)Enum.Parse(
                typeof(CloudConnectionRegisterDialogRegistrationError),
                (string)parameter);

            return error == errorFromParameter ? Visibility.Visible : Visibility.Collapsed;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
