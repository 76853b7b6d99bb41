/*
 * Converts a pending count into `Visible` only when it is exactly one, for the single-pending
 * indicator.
 */
using System;
using System.Windows;
using System.Windows.Data;

namespace Elronex.AlphaControl.Presentation.Views.Telemetry
{
    public class PendingIcmsSingleToVisibilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The value must be a boxed `int`. Example: 1 gives `Visible`, while 0 or 2 gives
            // `Collapsed`.
            return (int)value == 1
                       ? Visibility.Visible
                       : Visibility.Collapsed;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
