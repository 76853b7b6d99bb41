namespace Elronex.AlphaControl.Presentation.Views.Telemetry.Tiles
{
	using Elronex.AlphaControl.Application.ViewModels.Telemetry.Tiles;
	using Elronex.AlphaControl.Properties;
	using System;
	using System.Collections.Generic;
	using System.Globalization;
	using System.Linq;
	using System.Windows.Data;

    /// <summary>
    /// A converter calculating state text based on the AltairDeviceState.
    /// </summary>
    public class AltairDeviceStatesToTextConverter : IValueConverter
    {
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
            // This cast is not guarded, so a null value throws. The list is built once because the
            // checks below enumerate it up to five times.
            var states = ((IEnumerable<AltairDeviceState>)value).ToList();
            if (states.Any() == false)
            {
                return null;
            }

            // Text appears only when every device reports the same state; a mixed set drops
            // through to null.
            if (states.All(state => state == AltairDeviceState.Measuring))
            {
                return Resources.TelemetryAltairStateMeasuring;
            }

            if (states.All(state => state == AltairDeviceState.Calibrating))
            {
                return Resources.TelemetryAltairStateCalibrating;
            }

            if (states.All(state => state == AltairDeviceState.ConfigurationMissing))
            {
                return Resources.TelemetryAltairStateConfigurationMissing;
            }

            if (states.All(state => state == AltairDeviceState.Lost))
            {
                return Resources.TelemetryAltairStateLost;
            }

            if (states.All(state => state == AltairDeviceState.WarmUpMode))
            {
                return Resources.TelemetryAltairStateWarmUpMode;
            }

            return null;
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
