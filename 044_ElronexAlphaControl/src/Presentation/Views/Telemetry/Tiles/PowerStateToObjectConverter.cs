/*
 * Maps each of the five listed PowerState values to its own object, each set as a property on the
 * converter. Any other numeric enum value returns DependencyProperty.UnsetValue. WPF then treats
 * the binding as having no value, so it uses FallbackValue or the property default. ConvertBack
 * throws, so the converter is one-way only.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using Elronex.AlphaControl.Application.ViewModels.Telemetry.Tiles;

namespace Elronex.AlphaControl.Presentation.Views.Telemetry.Tiles
{
    /// <summary>
    /// Converter for <see cref="PowerState"/>s to objects
    /// </summary>
    public class PowerStateToObjectConverter : IValueConverter
    {
        public object Unknown { get; set; }
        public object Lost { get; set; }
        public object PowerPlug { get; set; }
        public object Battery { get; set; }
        public object BatteryLow { get; set; }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The unboxing cast throws if value is null or not a PowerState.
            switch ((PowerState)value)
            {
                case PowerState.Unknown:
                    return Unknown;
                case PowerState.Lost:
                    return Lost;
                case PowerState.PowerPlug:
                    return PowerPlug;
                case PowerState.Battery:
                    return Battery;
                case PowerState.BatteryLow:
                    return BatteryLow;
            }

            // This is reached only by PowerState values outside the five named cases.
            return System.Windows.DependencyProperty.UnsetValue;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
