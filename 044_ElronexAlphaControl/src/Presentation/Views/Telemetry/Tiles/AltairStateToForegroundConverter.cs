/*
 * Picks the foreground brush for a sensor tile from two bound values. values[0] goes to a private
 * instance of the device-alarm foreground converter, and values[1] goes to two sensor-state
 * converter groups looked up by resource key on the first call. The sensor-state background
 * decides which of the two sources wins.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Media;

namespace Elronex.AlphaControl.Presentation.Views.Telemetry.Tiles
{
  public class AltairStateToForegroundConverter : IMultiValueConverter
    {
        #region fields

        private bool _isInitialized;
        private IValueConverter _sensorStateConverterBackground;
        private IValueConverter _sensorStateConverterForeground;
        private readonly AltairDeviceAlarmsToForegroundBrushConverter _deviceAlarmsConverter = new AltairDeviceAlarmsToForegroundBrushConverter();

        #endregion

        #region methods

        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            try
            {
                if (!_isInitialized)
                {
                    Init();
                }

                // When the sensor-state background brush is transparent, the text follows the
                // device alarms; otherwise the sensor-state foreground converter decides, with the
                // same parameter. A null or non-Brush background does not count as transparent, so
                // it takes the sensor-state path.
                return
                    AltairDeviceAlarmsToForegroundBrushConverter.IsTransparent(
                        _sensorStateConverterBackground.Convert(values[1], targetType, parameter, culture) as Brush)
                    ? _deviceAlarmsConverter.Convert(values[0], targetType, null, culture)
                    : _sensorStateConverterForeground.Convert(values[1], targetType, parameter, culture);
            }
            catch
            { }

            // Reached when fewer than two values are bound or any lookup or conversion throws.
            return Brushes.Transparent;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        private void Init()
        {
            _isInitialized = true;

            _sensorStateConverterForeground = AltairDeviceAlarmsToForegroundBrushConverter.FindResource<IValueConverter>("AltairSensorStateToForegroundBrushConverterGroup");
            _sensorStateConverterBackground = AltairDeviceAlarmsToForegroundBrushConverter.FindResource<IValueConverter>("AltairSensorStateToBrushConverterGroup");
        }

        #endregion
    }
}
