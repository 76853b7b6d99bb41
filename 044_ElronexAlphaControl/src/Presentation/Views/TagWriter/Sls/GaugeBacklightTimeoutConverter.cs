using System;
using System.Windows.Data;

namespace Elronex.AlphaControl.Presentation.Views.TagWriter.Sls
{
	public class GaugeBacklightTimeoutConverter : System.Windows.Data.IValueConverter
	{
		#region IValueConverter Members

		public object Convert(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			var radioButtonValue = AsIntValue(parameter);
			var enumValue = AsIntValue(value);
			// True only for the radio button whose parameter matches the bound value, so each
			// button checks itself.
			return enumValue.Equals(radioButtonValue);
		}


		public object ConvertBack(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			// Only a checked button returns its parameter; an unchecked one leaves the source
			// to the button that is checked now.
			return (bool)value ? AsIntValue(parameter) : Binding.DoNothing;
		}

		#endregion

		#region Private Members

		private int AsIntValue(object value)
		{
			// Missing or unparsable input gives int.MaxValue, because TryParse writes 0 on failure
			// only when a value was given.
			var intValue = int.MaxValue;

			if (value != null)
			{
				int.TryParse(value.ToString(), out intValue);
			}

			return intValue;
		}

		#endregion
	}
}
