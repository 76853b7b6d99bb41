namespace Elronex.AlphaControl.Presentation.Views.Telemetry.Tiles
{
    using Elronex.AlphaControl.Application.ViewModels.Telemetry.Tiles;
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using System.Windows;

    public partial class AltairDeviceStatesToVisibilityConverter
    {
        /// <summary>
        /// Visible when the states hold the state named by the parameter (any state without a
        /// parameter), else collapsed; Inverse swaps the result.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var states = value as IEnumerable<AltairDeviceState>;
            if (states == null)
            {
                return GetCoerceValue(Visibility.Collapsed);
            }

            bool hasState = parameter == null
                ? states.Any()
                : states.Contains(parameter is AltairDeviceState ? (AltairDeviceState)parameter : (AltairDeviceState)Enum.Parse(typeof(AltairDeviceState), parameter.ToString()));
            return GetCoerceValue(hasState ? Visibility.Visible : Visibility.Collapsed);
        }
    }
}
