/*
 * Maps a telemetry cylinder view model to one of three configurable brushes, according to the
 * pressure alarm level that TelemetryCylinderViewModel.GetPressureAlarm computes for it. Because
 * it is also a MarkupExtension that returns itself, XAML can create it inline and set the brushes
 * as properties. Input that is not a cylinder view model yields UnsetValue, so the binding uses
 * its fallback. Conversion is one-way.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;
using System.Windows.Markup;
using Elronex.AlphaControl.Application.ViewModels.Telemetry.Tiles;

namespace Elronex.AlphaControl.Presentation.Converters
{
    /// <summary>
    /// Converts a cylinder view model into a brush, based on the cylinder alarm presssure.
    /// </summary>
    public class CylinderToBrushConverter : MarkupExtension, IValueConverter
    {
        /// <summary>
        /// Used for every alarm level other than Warning and Alarm, including the normal state; if
        /// it is never set, the binding receives null.
        /// </summary>
        public Brush DefaultBrush { get; set; }

        public Brush WarningBrush { get; set; }

        public Brush AlarmBrush { get; set; }

        public override object ProvideValue( IServiceProvider serviceProvider )
        {
            return this;
        }

        public object Convert( object value, Type targetType, object parameter, CultureInfo culture )
        {
            var cylinderViewModel = value as ITelemetryCylinderViewModel;
            // Null input and any other type both end here, because the `as` cast yields null.
            if ( cylinderViewModel == null )
                return DependencyProperty.UnsetValue;

            var alarm = TelemetryCylinderViewModel.GetPressureAlarm( cylinderViewModel );
            switch ( alarm )
            {
                case PressureAlarm.Warning:
                    return WarningBrush;

                case PressureAlarm.Alarm:
                    return AlarmBrush;

                // Any PressureAlarm member not listed above falls through to the default brush.
                default:
                    return DefaultBrush;
            }
        }

        public object ConvertBack( object value, Type targetType, object parameter, CultureInfo culture )
        {
            throw new NotImplementedException( );
        }
    }
}
