/*
 * Turns the milliseconds left on a timer into text. With the parameter "MinutesAndSeconds",
 * compared without regard to case, it gives minutes, the culture's time separator and seconds.
 * Otherwise it gives one number: the seconds when less than a minute is left, else the whole
 * minutes. Milliseconds are cut down to whole seconds by integer division. A value that is not an
 * int, or a parameter that is not a string, lands in the catch and returns the value unchanged.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace Elronex.AlphaControl.Presentation.Converters
{
    /// <summary>
    /// Converts the time left into a display string.
    /// 
    /// Depending on the converter parameter, this returns minutes and seconds or only the leading time part.
    /// </summary>
    public class ParTimerToTimeLeftConverter : IValueConverter
    {
        private const string ParameterMinutesAndSeconds = "MinutesAndSeconds";

        public object Convert( object value, Type targetType, object parameter, CultureInfo culture )
        {
            try
            {
                var milliSecondsLeft = ( int )value;
                // ToUpper uses the current culture for both sides of the comparison.
                if ( parameter != null
                    && ( ( string )parameter ).ToUpper( ) == ParameterMinutesAndSeconds.ToUpper( ) )
                    return GetTimeAsMinutesAndSeconds( milliSecondsLeft / 1000, culture );

                // Example: 45500 ms gives 45 s, so "45"; 125000 ms gives 125 s, so "2" (minutes).
                return GetTimeAsPart( milliSecondsLeft / 1000 );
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

        private string GetTimeAsPart( int secondsLeft )
        {
            return
                secondsLeft < 60
                    ? secondsLeft.ToString( "0" )
                    : ( secondsLeft / 60 ).ToString( "0" );
        }

        private string GetTimeAsMinutesAndSeconds( int secondsLeft, CultureInfo culture )
        {
            var minutes = secondsLeft / 60;
            // Example: 125 s gives "2", the separator and "5"; the "0" format does not pad seconds
            // to two digits.
            return string.Format( "{0}{1}{2}",
                minutes.ToString( "0" ),
                GetTimeSeparator( culture ),
                ( secondsLeft - minutes * 60 ).ToString( "0" ) );
        }

        // Culture will be null if found in a static resource
        private string GetTimeSeparator( CultureInfo culture )
        {
            // Falls back to the thread's UI culture when no culture is supplied.
            culture = culture ?? CultureInfo.CurrentUICulture;

            try
            {
                return culture.DateTimeFormat.TimeSeparator;
            }
            catch
            {
                // Used if reading the culture's time separator throws.
                return ":";
            }
        }
    }
}
