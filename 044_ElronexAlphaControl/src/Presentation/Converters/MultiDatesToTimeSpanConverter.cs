/*
 * Multi-binding converter that takes two DateTimes and returns their absolute difference as a
 * "minutes:seconds" string, not a TimeSpan. Because the difference is absolute, the order of the
 * two bindings does not change the result. Fewer than two values, a null or UnsetValue entry, or a
 * value that is not a DateTime gives UnsetValue.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace Elronex.AlphaControl.Presentation.Converters
{
    /// <summary>
    /// Used to get the difference from two datetimes as a timespan.
    /// </summary>
    public class MultiDatesToTimeSpanConverter : IMultiValueConverter
    {
        public object Convert( object[] values, Type targetType, object parameter, CultureInfo culture )
        {
            if ( values.Length < 2 )
                return DependencyProperty.UnsetValue;
            try
            {
                if ( values[ 0 ] == null
                    || values[ 0 ] == DependencyProperty.UnsetValue
                    || values[ 1 ] == null
                    || values[ 1 ] == DependencyProperty.UnsetValue )
                    return DependencyProperty.UnsetValue;
                var end = ( DateTime )values[ 0 ];
                var start = ( DateTime )values[ 1 ];
                // Example: end 10:05:30 and start 10:02:10 give 3 min 20 s, which is "03:20".
                var difference = end > start ? end - start : start - end;
                // Under a minute, 45 s gives "00:45". Hours fold into minutes, so 125 min 7 s
                // gives "125:07".
                return difference.TotalMinutes < 1
                    ? string.Format( "00:{0:D2}", difference.Seconds )
                    : string.Format( "{0:D2}:{1:D2}", ( int )difference.TotalMinutes, difference.Seconds );
            }
            catch
            {
                // Reached when an entry is not a DateTime and the cast fails.
                return DependencyProperty.UnsetValue;
            }
        }

        public object[] ConvertBack( object value, Type[] targetTypes, object parameter, CultureInfo culture )
        {
            throw new NotImplementedException( );
        }
    }
}
