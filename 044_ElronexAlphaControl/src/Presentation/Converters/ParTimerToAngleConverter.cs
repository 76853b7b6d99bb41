/*
 * Converts the milliseconds left on a timer into arc angles for a ring that sweeps once a minute.
 * The parameter "StartAngle" or "EndAngle", matched exactly, picks which angle is returned. The
 * end angle alternates between 0 and 360 with each whole minute left. Zero milliseconds returns 0
 * whatever the parameter is.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;

namespace Elronex.AlphaControl.Presentation.Converters
{
    public class ParTimerToAngleConverter : IValueConverter
    {
        private const string StartAngle = "StartAngle";
        private const string EndAngle = "EndAngle";

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var milliSecondsLeft = (int)value;
            // This returns a boxed int 0, not a double.
            if (milliSecondsLeft == 0)
                return 0;

            // The parameter must be a string or null; any other text gives UnsetValue.
            switch ((string)parameter)
            {
                case StartAngle:
                    return GetStartAngleCounterClockwise(milliSecondsLeft);
                case EndAngle:
                    return GetEndAngleCounterClockwise(milliSecondsLeft);
                default:
                    return DependencyProperty.UnsetValue;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        private double GetStartAngleCounterClockwise(int milliSecondsLeft)
        {
            // 0.006 degrees per millisecond makes 60000 ms a full 360 degrees. Example: 90000 ms
            // leaves 30000, which is 180 degrees.
            var startAngle = milliSecondsLeft % 60000;
            if (startAngle == 60000)
                startAngle = 1;

            return 0.006 * startAngle;
        }

        private double GetEndAngleCounterClockwise(int milliSecondsLeft)
        {
            // Example: 90000 ms gives 1.5 minutes, truncated to 1, which is odd, so 360; 30000 ms
            // gives 0, so 0.
            return Math.Truncate(milliSecondsLeft / 60000m) % 2 == 0 ? 0 : 360;
        }

        private double GetStartAngleClockwise(int milliSecondsLeft)
        {

            // Mirrors the counterclockwise angle. Example: 90000 ms gives 60000 - 30000 = 30000,
            // which is 180 degrees; 120000 ms gives 60000, reset to 1, which is 0.006 degrees.
            var startAngle = 60000 - milliSecondsLeft % 60000;
            if (startAngle == 60000)
                startAngle = 1;

            return 0.006 * startAngle;
        }

        private double GetEndAngleClockwise(int milliSecondsLeft)
        {
            // The parity mapping is the reverse of the counterclockwise version: an even number of
            // whole minutes gives 360.
            return Math.Truncate(milliSecondsLeft / 60000m) % 2 == 0 ? 360 : 0;
        }
    }
}
