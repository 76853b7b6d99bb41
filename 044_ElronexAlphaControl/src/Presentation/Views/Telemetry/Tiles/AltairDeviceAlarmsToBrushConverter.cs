namespace Elronex.AlphaControl.Presentation.Views.Telemetry.Tiles
{
	using static Elronex.Device.AlphaBase.Messages.IcmStatus;
	using System;
	using System.Collections.Generic;
	using System.Globalization;
	using System.Linq;
	using System.Windows.Data;
	using System.Windows.Media;

    /// <summary>
    /// A converter calculating a state brush (as Brush) based on the AltairDeviceAlarms alarm states.
    /// </summary>
    public class AltairDeviceAlarmsToBrushConverter : IValueConverter
    {
        /// <summary>
        /// Gets or sets Brush used for when AltairDeviceAlarms contains 'Diagnostic'.
        /// </summary>
        public Brush WarningBrush { get; set; }

        /// <summary>
        /// Gets or sets Brush used for when AltairDeviceAlarms contains 'Fault'.
        /// </summary>
        public Brush AlarmBrush { get; set; }

        /// <summary>
        /// Converts a value.
        /// </summary>
        /// <param name="value">The value produced by the binding source.</param>
        /// <param name="targetType">The type of the binding target property.</param>
        /// <param name="parameter">The converter parameter to use.</param>
        /// <param name="culture">The culture to use in the converter.</param>
        /// <returns>A converted value.</returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The parameter is returned unchanged as the fallback, so the binding should pass a
            // Brush there.
            if (value == null)
            {
                return parameter ?? Brushes.Transparent;
            }

            try
            {
                // This cast sits inside the try, so a value of another type falls through to the
                // fallback instead of throwing.
                var alarms = (IEnumerable<AltairDeviceAlarm>)value;

                // A fault gives AlarmBrush and wins over a diagnostic alarm, which gives WarningBrush.
                if (alarms.Contains(AltairDeviceAlarm.Fault))
                {
                    return AlarmBrush;
                }

                if (alarms.Contains(AltairDeviceAlarm.Diagnostic))
                {
                    return WarningBrush;
                }

                // No CO alarm: use the caller's fallback brush, or transparent if none was given.
                return parameter ?? Brushes.Transparent;
            }
            catch
            {
                // do nothing
            }

            return parameter ?? Brushes.Transparent;
        }

        /// <summary>
        /// Converts a value. 
        /// </summary>
        /// <param name="value">The value that is produced by the binding target.</param>
        /// <param name="targetType">The type to convert to.</param>
        /// <param name="parameter">The converter parameter to use.</param>
        /// <param name="culture">The culture to use in the converter.</param>
        /// <returns>A converted value. </returns>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
