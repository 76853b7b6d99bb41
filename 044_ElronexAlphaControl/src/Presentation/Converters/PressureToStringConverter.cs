using System;
using System.Globalization;
using System.Windows;
using System.Windows.Markup;

namespace Elronex.AlphaControl.Presentation.Converters
{
    /// <summary>
    /// Converts a pressure view model into a string.
    /// 
    /// A format string can be sent as a converter parameter to format the conversion.
    /// </summary>
    public class PressureToStringConverter : PressureToDoubleConverter
    {
        public override object ProvideValue( IServiceProvider serviceProvider )
        {
            return this;
        }

        /// <summary>
        /// The converter parameter, if given, is a numeric format string such as "0.0". Without it,
        /// the value is rounded to a whole number in the current culture.
        /// </summary>
        public override object Convert( object value, Type targetType, object parameter, CultureInfo culture )
        {
            object doublePressure = base.Convert( value, targetType, parameter, culture );
            // An unset value from the base converter is passed through untouched.
            if ( doublePressure == DependencyProperty.UnsetValue )
                return doublePressure;

            var pressure = ( double )doublePressure;
            if ( parameter != null )
                return pressure.ToString( ( string )parameter );

            // Math.Round rounds halves to even, so 2.5 shows as "2".
            return Math.Round( pressure )
                .ToString( CultureInfo.CurrentCulture );
        }

        public override object ConvertBack( object value, Type targetType, object parameter, CultureInfo culture )
        {
            throw new NotImplementedException( );
        }
    }
}
