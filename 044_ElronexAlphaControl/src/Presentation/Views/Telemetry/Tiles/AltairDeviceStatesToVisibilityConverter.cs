namespace Elronex.AlphaControl.Presentation.Views.Telemetry.Tiles
{
	using Elronex.AlphaControl.Application.ViewModels.Telemetry.Tiles;
	using System;
	using System.Globalization;
	using System.Windows;
	using System.Windows.Data;

    /// <summary>
    /// A converter calculating visibility (as Visibility) based on the AltairDeviceState.
    /// </summary>
    public partial class AltairDeviceStatesToVisibilityConverter : IValueConverter
    {
        /// <summary>
        /// Gets or sets a value indicating whether it returns 'visible' when state has the specific value.
        /// </summary>
        public bool Inverse { get; set; }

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

        /// <summary>
        /// Inverse swaps Visible and Collapsed; Hidden becomes Visible when inverted.
        /// </summary>
        private Visibility GetCoerceValue(Visibility visibility)
        {
            if (Inverse)
            {
                return visibility == Visibility.Visible ? Visibility.Collapsed : Visibility.Visible;
            }

            return visibility;
        }
    }
}
