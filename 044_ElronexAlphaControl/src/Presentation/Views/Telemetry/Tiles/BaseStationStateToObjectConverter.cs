/*
 * Maps a base-station link state to one of three objects set on the converter. USB link loss and
 * LAN link loss each select their own object. Every other state value selects Connected. The value
 * is unboxed directly, so a null or non-enum value throws. Because ConvertBack throws, the
 * converter only works for one-way bindings.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using Elronex.AlphaService.Telemetry.Messages;

namespace Elronex.AlphaControl.Presentation.Views.Telemetry.Tiles
{
    /// <summary>
    /// Converter for <see cref="TelemetryStateBaseStationState"/>s to objects
    /// </summary>
    public class BaseStationStateToObjectConverter : IValueConverter
    {
        public object Connected { get; set; }
        public object UsbConnectionLost { get; set; }
        public object NetworkConnectionLost { get; set; }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            switch ((TelemetryStateBaseStationState)value)
            {
                case TelemetryStateBaseStationState.BASE_LINK_LOST_USB:
                    return UsbConnectionLost;
                case TelemetryStateBaseStationState.BASE_LINK_LOST_LAN:
                    return NetworkConnectionLost;
                // Any state not listed above selects Connected, not just an explicitly connected
                // state.
                default:
                    return Connected;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
