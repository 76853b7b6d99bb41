namespace Elronex.AlphaControl.Presentation.Views.Telemetry.Tiles
{
	using Elronex.AlphaControl.Application.ViewModels.Telemetry.Tiles;
	using System;
	using System.Collections.Generic;
	using System.Globalization;
	using System.Linq;
	using System.Windows;
	using System.Windows.Controls;
	using System.Windows.Data;

    /// <summary>
    /// Select DataTemple for a specific MemberInfoStateStyle.
    /// </summary>
    public class MemberInfoStateStyleTemplateSelector : DataTemplateSelector
    {
        /// <summary>
        /// Gets or sets the template that is used when ContentType is numeric.
        /// </summary>
        public DataTemplate NumericTemplate { get; set; }

        /// <summary>
        /// Gets or sets the template that is used when ContentType is not numeric.
        /// </summary>
        public DataTemplate DefaultTemplate { get; set; }

        /// <summary>
        /// Called to select a DataTemplate for a particular container and data object.
        /// </summary>
        /// <param name="item">The data content for which to select a template.</param>
        /// <param name="container">The container for the data content.</param>
        /// <returns>The chosen data template.</returns>
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            // A null item goes to the base selector, which returns null.
            if (item == null)
            {
                return base.SelectTemplate(item, container);
            }

            try
            {
                // This cast sits inside the try, so a value of another type ends at the base
                // fallback.
                if ((MemberInfoStateStyle)item == MemberInfoStateStyle.Numeric)
                {
                    return this.NumericTemplate;
                }

                // Every style other than Numeric uses DefaultTemplate.
                return this.DefaultTemplate;
            }
            catch
            {
                // do nothing
            }

            return base.SelectTemplate(item, container);
        }
    }

    /// <summary>
    /// A converter returning <see cref="Visibility.Visible"/> if enumerable contains the state; otherwise <see cref="Visibility.Collapsed"/>.
    /// </summary>
    public class MemberInfoStateCountToVisibilityConverter : IValueConverter
    {
        /// <summary>
        /// Converts a value.
        /// </summary>
        /// <param name="value">The value produced by the binding source.</param>
        /// <param name="targetType">The type of the binding target property.</param>
        /// <param name="parameter">The converter parameter to use.</param>
        /// <param name="culture">The culture to use in the converter.</param>
        /// <returns>A converted value.</returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Null or any value that is not a sequence of states hides the element.
            if (!(value is IEnumerable<MemberInfoState> enumerable))
            {
                return Visibility.Collapsed;
            }

            try
            {
                // The parameter is a state name, matched ignoring case; a null or unknown name
                // hides the element.
                if (!Enum.TryParse((string)parameter, true, out MemberInfoState stateParam))
                {
                    return Visibility.Collapsed;
                }

				// Shown when at least one entry matches; Count walks the whole sequence.
				return enumerable.Count(state => state == stateParam) == 0 ? Visibility.Collapsed : Visibility.Visible;
            }
            catch
            {
                return Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Converts a value.
        /// </summary>
        /// <param name="value">The value produced by the binding target.</param>
        /// <param name="targetType">The type to convert to.</param>
        /// <param name="parameter">The converter parameter to use.</param>
        /// <param name="culture">The culture to use in the converter.</param>
        /// <returns>A converted value.</returns>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
	}

	/// <summary>
	/// A converter returning <see cref="int"/> if enumerable contains the state; otherwise 0.
	/// </summary>
	public class MemberInfoStateCountToNumberConverter : IValueConverter
	{
		/// <summary>
		/// Converts a value.
		/// </summary>
		/// <param name="value">The value produced by the binding source.</param>
		/// <param name="targetType">The type of the binding target property.</param>
		/// <param name="parameter">The converter parameter to use.</param>
		/// <param name="culture">The culture to use in the converter.</param>
		/// <returns>A converted value.</returns>
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			// Null or a value of another type counts as zero.
			if (!(value is IEnumerable<MemberInfoState> enumerable))
			{
				return 0;
			}

			try
			{
				// An unparseable or missing state name gives zero instead of an error.
				if (!Enum.TryParse((string)parameter, true, out MemberInfoState stateParam))
				{
					return 0;
				}

				// Counts duplicates. Example: [A, B, A] with parameter "a" gives 2.
				return enumerable.Count(state => state == stateParam);
			}
			catch
			{
				return 0;
			}
		}

		/// <summary>
		/// Converts a value.
		/// </summary>
		/// <param name="value">The value produced by the binding target.</param>
		/// <param name="targetType">The type to convert to.</param>
		/// <param name="parameter">The converter parameter to use.</param>
		/// <param name="culture">The culture to use in the converter.</param>
		/// <returns>A converted value.</returns>
		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			throw new NotImplementedException();
		}
	}
}
