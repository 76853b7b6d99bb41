using System;
using System.Windows;
using System.Windows.Data;

namespace Elronex.AlphaControl.Presentation.Converters
{
	public class BoolToAnyConverter : IValueConverter
	{
		/// <summary>
		/// Gets or sets the value when converter value is true
		/// </summary>
		public object True { get; set; }
		/// <summary>
		/// Gets or sets the value when converter value is false
		/// </summary>
		public object False { get; set; }

		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			// Null or a non-bool value yields UnsetValue, so the binding's FallbackValue applies.
			if (!(value is bool))
				return DependencyProperty.UnsetValue;
			if (!(bool)value)
				return False;
			return True;
		}

		public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			// Only a value equal to True maps back to true; anything else, including a value equal
			// to neither, gives false.
			return Equals(value, True);
		}
	}
}
