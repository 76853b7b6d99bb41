/*
 * Returns IsSameValue when the bound PowerState is one of the states named in the
 * ConverterParameter, and IsOtherValue otherwise.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows.Data;
using Elronex.AlphaControl.Application.ViewModels.Telemetry.Tiles;

namespace Elronex.AlphaControl.Presentation.Views.Telemetry.Tiles
{
    /// <summary>
    /// Converter for <see cref="PowerState"/>s to objects
    /// </summary>
    public class SimplePowerStateToObjectConverter : IValueConverter
    {
        public object IsSameValue { get; set; }
        public object IsOtherValue { get; set; }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Spaces are stripped, the text is split on commas with empty entries dropped, and
            // each name goes to Enum.Parse, which is case-sensitive and throws on an unknown name.
            // For example, the parameter "Battery, BatteryLow" gives IsSameValue for BatteryLow
            // and IsOtherValue for PowerPlug. A null parameter throws.
            if (!parameter.ToString()
                .Replace(" ", string.Empty)
                .Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(stringParam => (PowerState) Enum.Parse(typeof(PowerState), stringParam))
                .Contains((PowerState) value))
            {
                return IsOtherValue;
            }

            return IsSameValue;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
