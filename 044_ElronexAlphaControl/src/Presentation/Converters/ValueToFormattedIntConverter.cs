/*
 * Reformats an integer or numeric string according to an action named by the binding parameter,
 * which is parsed case-insensitively into ValueToFormattedIntAction. Convert parses the action,
 * TryGetNumericValue turns the value into an int, and FormatNumericValue renders it. If any step
 * fails, the input is returned unchanged. Converting back is not supported.
 */
using Elronex.Library.Extensions;
using System;
using System.Globalization;
using System.Windows.Data;

namespace Elronex.AlphaControl.Presentation.Converters
{
	/// <summary>
	/// Converts and formats initial <see cref="int"/> value based on <see cref="ValueToFormattedIntAction" />
	/// </summary>
	public class ValueToFormattedIntConverter : IValueConverter
	{
		#region Implementation of IValueConverter

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			if (parameter == null)
			{
				return value;
			}

			ValueToFormattedIntAction action;
			// Enum.TryParse also accepts numeric strings, so a parameter such as "0" maps to the
			// member with that value.
			if (!Enum.TryParse(parameter.ToString(), true, out action))
			{
				return value;
			}

			int numericValue;
			if (!TryGetNumericValue(value, action, out numericValue))
			{
				return value;
			}

			return FormatNumericValue(numericValue, action);
		}

		/// <summary>
		/// Not Implemented
		/// </summary>
		/// <param name="value"></param>
		/// <param name="targetType"></param>
		/// <param name="parameter"></param>
		/// <param name="culture"></param>
		/// <returns></returns>
		/// <exception cref="NotImplementedException"></exception>
		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			throw new NotImplementedException();
		}

		#endregion Implementation of IValueConverter

		#region Private methods

		private bool TryGetNumericValue(object value, ValueToFormattedIntAction action, out int numericValue)
		{
			// A boxed int is used as is for every action, including the hex-input ones.
			if (value is int)
			{
				numericValue = (int)value;
				return true;
			}
			var valueString = value as string;
			if (valueString != null)
			{
				// Decimal text input, for example "42".
				if (action.IsIn(ValueToFormattedIntAction.IntToHex, ValueToFormattedIntAction.IntToInt))
				{
					return Int32.TryParse(valueString, NumberStyles.Integer, null, out numericValue);
				}
				// Example: "0x1F" or "$1F" becomes "1F", which parses to 31. Replace is
				// case-sensitive, so "0X1F" keeps its X and fails to parse.
				if (action.IsIn(ValueToFormattedIntAction.HexToInt, ValueToFormattedIntAction.HexToD4, ValueToFormattedIntAction.HexToHex, ValueToFormattedIntAction.HexToString))
				{
					valueString = valueString.Replace("0x", string.Empty);
					valueString = valueString.Replace("$", string.Empty);
					return Int32.TryParse(valueString, NumberStyles.HexNumber, null, out numericValue);
				}
			}
			// Reached for non-int, non-string values and for strings whose action is in neither
			// group.
			numericValue = 0;
			return false;
		}

		private string FormatNumericValue(int numericValue, ValueToFormattedIntAction action)
		{
			switch (action)
			{
				case ValueToFormattedIntAction.IntToHex:
				case ValueToFormattedIntAction.HexToHex:
					// Example: 31 is passed to ToHex, and the result is upper-cased.
					return NumericExtensions.ToHex(numericValue).ToUpper();
				case ValueToFormattedIntAction.HexToString:
					return NumericExtensions.ToHexString(numericValue);
				case ValueToFormattedIntAction.HexToD4:
					// Example: 31 gives "0031". A negative number keeps its sign.
					return numericValue.ToString("D4");
				default:
					// IntToInt, HexToInt and any other action are printed as plain decimal.
					return numericValue.ToString();
			}
		}

		#endregion Private methods
	}
}
