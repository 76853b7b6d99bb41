using Elronex.AlphaControl.Domain.Mapper;
using Elronex.Library;
using Elronex.Library.Measures;
using System;
using System.Windows.Data;

namespace Elronex.AlphaControl.Presentation.Converters
{
	/// <summary>
	/// Converts the given pressure value to a recalculated one which is based in the global scaling.
	/// Specify the pressure scale of the input value with the Basis property and the round digits as "parameter" in the binding expression.
	/// </summary>
	public class PressureScaleToGlobalPressureScaleConverter : IMultiValueConverter, IValueConverter
	{
		#region IValueConverter Members

		private int _roundDigits;

		/// <summary>
		/// Gets or sets round digits of the conversion output value.
		/// </summary>
		/// <value>
		/// The round digits.
		/// </value>
		public int RoundDigits
		{
			get { return _roundDigits; }
			set { _roundDigits = value; }
		}

		private PressureScale _basis = PressureScale.Bar;

		/// <summary>
		/// Gets or sets the required units for conversion.
		/// </summary>
		/// <value>
		/// The basis.
		/// </value>
		public PressureScale Basis
		{
			get { return _basis; }
			set { _basis = value; }
		}

		/// <summary>
		/// Convert value with global scale
		/// </summary>
		/// <param name="value">input value</param>
		/// <param name="targetType">The target type is not use. The output value is always in double.</param>
		/// <param name="parameter">Required round digits. ex: 1, 2, 3</param>
		/// <param name="culture">The culture is not use. The returned value is always in double.</param>
		/// <returns>The output value</returns>
		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
            // Resolved on every call, so a changed global unit takes effect at the next binding
            // update without recreating the converter.
            var globalPressureScale = ServiceLocator.Instance.Resolve<IGlobalSettingMapper>().PressureScale;

			// The value is read in Basis (Bar unless set) and shown in the global unit.
			var input = System.Convert.ToDouble(value);
            return Math.Round(Pressure.From(Basis, input).To(globalPressureScale), GetRoundDigits(parameter));
		}

		/// <summary>
		/// Converts this value back using the global scale
		/// </summary>
		/// <param name="value">input value</param>
		/// <param name="targetType">The target type is not use. The output value is always in double.</param>
		/// <param name="parameter">Required round digits. ex: 1, 2, 3</param>
		/// <param name="culture">The culture is not use. The returned value is always in double.</param>
		/// <returns>The output value</returns>
		public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
            var globalPressureScale = ServiceLocator.Instance.Resolve<IGlobalSettingMapper>().PressureScale;

            // The typed value is rounded in the global unit before conversion and again in Basis,
            // so the stored value carries no more digits than were entered.
            var input = Math.Round(System.Convert.ToDouble(value), GetRoundDigits(parameter));
			
			return Math.Round(Pressure.From(globalPressureScale, input).To(Basis), GetRoundDigits(parameter));
		}

		#endregion IValueConverter Members

		#region IMultiValueConverter Members

		/// <summary>
		/// Convert value with the given scale
		/// The first value is the specified scale
		/// The second value is the input value
		/// </summary>
		/// <param name="values">The first value is the specified scale The second value is the input value</param>
		/// <param name="targetType">The target type is not use. The output value is always in double.</param>
		/// <param name="parameter">Required parameter: UseSpecificScale. Please note that: the specified unit should be the first binding for the multibinding. The output is rounded with RoundDigits.</param>
		/// <param name="culture">The culture is not use. The returned value is always in double.</param>
		/// <returns>The output value</returns>
		public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
            double input = 0;
            PressureScale unit = PressureScale.Bar;
            // The cast throws for a non-string parameter. Any other string leaves input at 0 and
            // the unit at Bar, so the result is 0 converted from Basis.
            if ((string)parameter == "UseSpecificScale")
            {
                // The unit must be the first binding and the number the second; a double in
                // values[0] makes the unboxing throw.
                unit = (PressureScale)values[0];
                input = System.Convert.ToDouble(values[1]);
            }
            // "UseSpecificScale" is not a number, so with that parameter rounding always uses
            // RoundDigits.
            return Math.Round(Pressure.From(Basis, input).To(unit), GetRoundDigits(parameter));
        }

        /// <summary>
        /// Not used
        /// </summary>
        /// <param name="value"></param>
        /// <param name="targetTypes"></param>
        /// <param name="parameter"></param>
        /// <param name="culture"></param>
        /// <returns></returns>
		public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
		{
			return null;
		}
		#endregion IMultiValueConverter Members

		#region Private methods
		/// <summary>
		/// A parameter that parses as an int wins; otherwise RoundDigits applies.
		/// </summary>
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
			return Int32.TryParse(value.ToString(), out result);
		}

		#endregion Private methods
	}
}
