/*
 * Makes the same choice as AltairStateToForegroundConverter, but with the main-page resource
 * groups and a final fallback. When the chosen brush is itself transparent, the device-alarm
 * converter's cached theme foreground brush is returned instead.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Media;

namespace Elronex.AlphaControl.Presentation.Views.Telemetry.Tiles
{
  public class AltairStateToForegroundMainPageConverter : IMultiValueConverter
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

                // values[1] is the sensor-state input; a non-Brush result becomes null, which
                // IsTransparent treats as not transparent.
                Brush stateBackground = _sensorStateConverterBackground.Convert(values[1], targetType, parameter, culture) as Brush;

                stateBackground = 
                  AltairDeviceAlarmsToForegroundBrushConverter.IsTransparent(stateBackground) 
                  ? _deviceAlarmsConverter.Convert(values[0], targetType, null, culture) as Brush 
                  : _sensorStateConverterForeground.Convert(values[1], targetType, parameter, culture) as Brush;

                // Example: the device-alarm converter fails and returns Brushes.Transparent, a
                // solid brush with alpha 0, so the theme foreground is used. A null from the step
                // above is returned as is.
                return AltairDeviceAlarmsToForegroundBrushConverter.IsTransparent(stateBackground) ?
                  _deviceAlarmsConverter.GetCachedForegroundBrush() 
                  : stateBackground;
            }
            catch
            { }

            // Covers fewer than two bound values and any failed lookup or conversion.
            return Brushes.Transparent;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        private void Init()
        {
            _isInitialized = true;

            _sensorStateConverterForeground =
              AltairDeviceAlarmsToForegroundBrushConverter
              .FindResource<IValueConverter>("AltairSensorStateToForegroundBrushConverterMainPageGroup");

            _sensorStateConverterBackground =
              AltairDeviceAlarmsToForegroundBrushConverter
              .FindResource<IValueConverter>("AltairSensorStateToBrushConverterMainPageGroup");
        }

        #endregion
    }
}
