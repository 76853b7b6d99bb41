/*
 * Turns a device-alarm value into a text brush that can be read on the background from the
 * converter stored as ConverterAltairDeviceAlarmsToBrush. Red or green gives white, yellow gives
 * black, and anything else gives the theme foreground. Resources are looked up on the first
 * Convert call and kept in fields. The sensor-state foreground converters also call the static
 * helpers and GetCachedForegroundBrush.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;
using Elronex.AlphaControl.Application.ViewModels.Telemetry.Tiles;
using Elronex.AlphaControl.Presentation.Views.Telemetry.Tiles;
using Elronex.Theme;

namespace Elronex.AlphaControl.Presentation.Views.Telemetry.Tiles
{
  public class AltairDeviceAlarmsToForegroundBrushConverter : IValueConverter
    {
        #region fields

        private bool _isInitialized;
        private AltairDeviceAlarmsToBrushConverter _deviceAlarmsConverter;
        private Brush _redBrush;
        private Brush _yellowBrush;
        private Brush _greenBrush;
        private Brush _whiteBrush;
        private Brush _blackBrush;
        private SolidColorBrush _foregroundBrush;

        #endregion

        #region methods

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            try
            {
                if (!_isInitialized)
                {
                    Init();
                }

                var deviceAlarmBrush = _deviceAlarmsConverter.Convert(value, targetType, parameter, culture) as SolidColorBrush;
                
                // Brush equality here compares references, so these branches match only when the
                // inner converter returns the same resource instances held in the fields. A null
                // from the as-cast throws here, and the catch turns that into Transparent.
                if (deviceAlarmBrush.Equals(_redBrush) || deviceAlarmBrush.Equals(_greenBrush))
                {
                    return _whiteBrush;
                }
                
                if (deviceAlarmBrush.Equals(_yellowBrush))
                {
                    return _blackBrush;
                }

                return GetCachedForegroundBrush();
            }
            catch
            { }

            // Reached only when a lookup, the inner conversion or a comparison throws.
            return Brushes.Transparent;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        private void Init()
        {
            // The flag is set before the lookups, so Init runs at most once per instance, even
            // when a lookup throws.
            _isInitialized = true;

            _redBrush = FindResource<Brush>("TelemetryRedBrush");
            _yellowBrush = FindResource<Brush>("TelemetryYellowBrush");
            _greenBrush = FindResource<Brush>("TelemetryGreenBrush");
            _whiteBrush = FindResource<Brush>("TelemetryWhiteBrush");
            _blackBrush = FindResource<Brush>("TelemetryBlackBrush");
            _deviceAlarmsConverter =
              FindResource<AltairDeviceAlarmsToBrushConverter>("ConverterAltairDeviceAlarmsToBrush");
        }

        public Brush GetCachedForegroundBrush()
        {
            // The brush is dropped as soon as ThemeManager's Foreground differs from its color, so
            // the next line builds one with the current color. Otherwise every call returns the
            // same instance.
            if (_foregroundBrush != null)
            {
                if (!_foregroundBrush.Color.Equals(ThemeManager.Instance.Foreground))
                {
                    _foregroundBrush = null;
                }
            }

            return _foregroundBrush ?? (_foregroundBrush = new SolidColorBrush(ThemeManager.Instance.Foreground));
        }

        public static T FindResource<T>(string name)
        {
            return (T)System.Windows.Application.Current.FindResource(name);
        }

        public static bool Compare(Brush brush1, Brush brush2)
        {
            // If either brush is not a SolidColorBrush, its cast gives null, and Equals(s1, s2) is
            // then true only when both are null, so two non-solid brushes compare equal. Two solid
            // brushes compare by color, not by instance.
            var s1 = brush1 as SolidColorBrush;
            var s2 = brush2 as SolidColorBrush;

            if ((s1 == null) || (s2 == null))
                return Equals(s1, s2);

            return s1.Color.Equals(s2.Color);
        }

        public static bool IsTransparent(Brush brush)
        {
            var solidColorBrush = brush as SolidColorBrush;
            if (solidColorBrush != null)
            {
                // Only a solid brush with alpha 0 counts as transparent; null and non-solid
                // brushes return false.
                return solidColorBrush.Color.A.Equals((byte)0);
            }
            return false;
        }

        #endregion

    }
}
