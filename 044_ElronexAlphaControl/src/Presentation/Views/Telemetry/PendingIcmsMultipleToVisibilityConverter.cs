/*
 * Converts a pending count into `Visible` only when there is more than one, for the
 * multiple-pending indicator.
 */
using System;
using System.Windows;
using System.Windows.Data;

namespace Elronex.AlphaControl.Presentation.Views.Telemetry
{
    public class PendingIcmsMultipleToVisibilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The value must be a boxed `int`, so a null or other type throws. Example: 2 gives
            // `Visible`, while 1 or 0 gives `Collapsed`.
            return (int) value > 1 
                       ? Visibility.Visible
                       : Visibility.Collapsed;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
