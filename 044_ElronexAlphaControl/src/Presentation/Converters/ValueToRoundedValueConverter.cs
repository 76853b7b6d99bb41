/*
 * Rounds a numeric binding value in both directions to a number of decimal places. That number
 * comes from the binding parameter when it parses as an int, and otherwise from RoundDigits, which
 * defaults to 0. Because ConvertBack rounds the same way, edited values are rounded before they
 * reach the source.
 */
using System;
using System.Windows.Data;

namespace Elronex.AlphaControl.Presentation.Converters
{
	public class ValueToRoundedValueConverter : IValueConverter
	{
		private int _roundDigits;

		#region Public Properties

		public int RoundDigits
		{
			get { return _roundDigits; }
			set { _roundDigits = value; }
		}

		#endregion Public Properties

		#region IValueConverter Members

		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			return RoundValue(value, parameter);
		}

		public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			return RoundValue(value, parameter);
		}

		private object RoundValue(object value, object parameter)
		{
			// Example: 3.14159 with parameter "2" gives 3.14. Math.Round throws for digit counts
			// outside 0 to 15.
			return Math.Round(System.Convert.ToDouble(value), GetRoundDigits(parameter));
		}

		private int GetRoundDigits(object parameter)
		{
			int parameterDigits;
			if (!TryToInt32(parameter, out parameterDigits))
			{
				return _roundDigits;
			}
			return parameterDigits;
		}

		private static bool TryToInt32(object value, out int result)
		{
			if (value == null)
			{
				result = 0;
				return false;
			}
			// A parameter such as "abc" fails to parse, so GetRoundDigits falls back to
			// RoundDigits.
			return Int32.TryParse(value.ToString(), out result);
		}

		#endregion IValueConverter Members
	}
}
