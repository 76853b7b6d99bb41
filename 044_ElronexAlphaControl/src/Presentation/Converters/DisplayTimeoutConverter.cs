/*
 * Compares a bound number with the converter parameter and returns true when they match;
 * ConvertBack returns the parameter's own number, so each parameter stands for one fixed value.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace Elronex.AlphaControl.Presentation.Converters
{
	public class DisplayTimeoutConverter: IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			uint comparativeValue = AsUIntValue(parameter);
			return AsUIntValue(value).Equals(comparativeValue);
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			return AsUIntValue(parameter);
		}

		private uint AsUIntValue(object value)
		{
			uint result;
			if ((value == null) || (!uint.TryParse(value.ToString(), out result)))
			{
				// Null or unparsable input becomes uint.MaxValue, so a missing value compared with
				// a missing parameter still counts as equal.
				result = uint.MaxValue;
			}
			return result;
		}
	}
}
