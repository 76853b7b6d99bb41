/*
 * Converts between bool and Visibility in either direction, using configurable Visibility values
 * for true and false. Inverted swaps the two directions, so Convert then turns a Visibility into a
 * bool. Input of the wrong type yields DependencyProperty.UnsetValue.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;

namespace Elronex.AlphaControl.Presentation.Converters
{
    public class BoolToVisibilityConverter : MarkupExtension, IValueConverter
    {
        public BoolToVisibilityConverter()
        {
            this.True = Visibility.Visible;
            this.False = Visibility.Hidden;
        }

        public Visibility True { get; set; }
        public Visibility False { get; set; }
        public bool Inverted { get; set; }

        /// <summary>
        /// Returning the instance lets XAML use the converter inline with its properties set,
        /// without declaring a resource.
        /// </summary>
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return !Inverted
                ? BoolToVisibility(value)
                : VisibilityToBool(value);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return !Inverted
                ? VisibilityToBool(value)
                : BoolToVisibility(value);
        }

        private object VisibilityToBool(object value)
        {
            if (!(value is Visibility))
            {
                return DependencyProperty.UnsetValue;
            }

            var visibility = (Visibility)value;
            // Only the True value maps to true; with the defaults, both Hidden and Collapsed give
            // false.
            return visibility == this.True;
        }

        private object BoolToVisibility(object value)
        {
            if (!(value is bool))
            {
                return DependencyProperty.UnsetValue;
            }

            var boolValue = (bool)value;
            return boolValue ? this.True : this.False;
        }
    }
}
