/*
 * Formats a DateTime as a short date, a short time, or both, chosen by the converter parameter
 * "time" or "both", compared case-insensitively; any other parameter gives the date alone. Null
 * and UnsetValue pass through untouched. A value that is not a DateTime fails the cast and is
 * returned unchanged by the catch. The formatting uses the thread's current culture, not the
 * binding's culture argument.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;

namespace Elronex.AlphaControl.Presentation.Converters
{
    public class DateToShortStringConverter : MarkupExtension, IValueConverter
    {
        public object Convert( object value, Type targetType, object parameter, CultureInfo culture )
        {
            try
            {
                if ( value == null || value == DependencyProperty.UnsetValue )
                    return value;

                var date = ( DateTime )value;
                if ( ParameterContainsBoth( parameter ) )
                    return string.Format( "{0} {1}", date.ToShortDateString( ), date.ToShortTimeString( ) );

                return ParameterContainsTime(parameter) ? date.ToShortTimeString() : date.ToShortDateString();
            }
            catch
            {
                return value;
            }
        }

        public object ConvertBack( object value, Type targetType, object parameter, CultureInfo culture )
        {
            throw new NotImplementedException( );
        }

        public override object ProvideValue( IServiceProvider serviceProvider )
        {
            return this;
        }


        /// <summary>
        /// Comparing parameter.ToString() lets a non-string parameter still match if its text is
        /// "both".
        /// </summary>
        private bool ParameterContainsBoth( object parameter )
        {
            return parameter != null
                && parameter.ToString( ).Equals( "both", StringComparison.OrdinalIgnoreCase );
        }

        private bool ParameterContainsTime( object parameter )
        {
            return parameter != null
                && parameter.ToString( ).Equals( "time", StringComparison.OrdinalIgnoreCase );
        }
    }
}
