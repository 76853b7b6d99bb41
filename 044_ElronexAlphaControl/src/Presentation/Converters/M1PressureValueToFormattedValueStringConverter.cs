/*
 * Formats a pressure value as text, with one decimal place when the second binding is bar and none
 * for any other unit. Fewer than two values, null or unset inputs, and failed casts all return
 * UnsetValue, so the binding uses its fallback.
 */
using static ELRONEX.Scba.M1.SystemConfiguration;
using System;
using System.Windows;
using System.Windows.Data;

namespace Elronex.AlphaControl.Presentation.Converters
{
	public class M1PressureValueToFormattedValueStringConverter : IMultiValueConverter
	{
		public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			if (values.Length < 2)
			{
				return DependencyProperty.UnsetValue;
			}

			try
			{
				if (values[0] == null || values[0] == DependencyProperty.UnsetValue || values[1] == null || values[1] == DependencyProperty.UnsetValue)
				{
					return DependencyProperty.UnsetValue;
				}
				var input = (double)values[0];
				// Example: 2.46 with bar gives "2.5", while the same value with any other unit
				// gives "2".
				var output = ((PressureUnitTypeDef)values[1]) == PressureUnitTypeDef.PRESSURE_UNIT_BAR ? "F1" : "F0";
				return input.ToString(output);
			}
			catch
			{
				// Reached when a cast fails, for example when the first value is boxed as a float
				// or int rather than a double.
				return DependencyProperty.UnsetValue;
			}
		}

		public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
		{
			throw new NotImplementedException();
		}

    }
}
