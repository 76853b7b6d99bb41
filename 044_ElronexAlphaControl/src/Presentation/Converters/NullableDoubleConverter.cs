/*
 * Two-way bridge between a nullable double in the view model and text in the view. Formatting and
 * parsing both use the thread's UI culture, not the binding's culture argument, so the two
 * directions stay consistent. Null shows as an empty string, and text that cannot be parsed
 * converts back to null.
 */
using System;
using System.Globalization;
using System.Threading;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;

namespace Elronex.AlphaControl.Presentation.Converters
{
    /// <summary>
    /// Converts a double? type from the viewmodel to a string type to bind with the view.
    /// </summary>
    public class NullableDoubleConverter : MarkupExtension, IValueConverter
    {
        public override object ProvideValue( IServiceProvider serviceProvider )
        {
            return this;
        }

        public object Convert( object value, Type targetType, object parameter, CultureInfo culture )
        {
            try
            {
                // Unboxing: null becomes an empty double?, and a boxed double also unboxes. Any
                // other type throws and gives UnsetValue.
                var nullableValue = ( double? )value;
                return !nullableValue.HasValue ? string.Empty : nullableValue.Value.ToString( Thread.CurrentThread.CurrentUICulture );
            }
            catch
            {
                return DependencyProperty.UnsetValue;
            }
        }

        public object ConvertBack( object value, Type targetType, object parameter, CultureInfo culture )
        {
            try
            {
                if ( value == null )
                    return null;

                // A value that is already a double is passed back as it is.
                if ( value is double )
                    return value;

                double convertedValue;
                // The parse uses the thread's UI culture, matching the formatting culture.
                return
                    !double.TryParse( ( string )value, NumberStyles.Float | NumberStyles.AllowThousands, Thread.CurrentThread.CurrentUICulture, out convertedValue )
                        ? ( double? )null
                        : convertedValue;
            }
            catch
            {
                // A value that is neither a string nor a double fails the cast and gives null.
                return null;
            }
        }
    }
}
