/*
 * Joins the values of a multi-binding into one string, using the binding parameter as separator or
 * ";" when none is given. By default nulls and whitespace-only values are dropped, and an empty
 * result gives an empty string.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows.Data;

namespace Elronex.AlphaControl.Presentation.Converters
{
    public class MultiValuesToSeparatedListConverter : IMultiValueConverter
    {
        private const string DefaultSeparator = ";";
        
        public MultiValuesToSeparatedListConverter()
        {
            this.SkipNullValues = true;
        }

        public bool SkipNullValues { get; set; }

        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // The filter tests ToString, so whitespace-only values are also skipped; without
            // skipping, null entries become empty text in the join.
            var notNulLValues = !this.SkipNullValues
                ? values.ToList()
                : values.Where(value => value != null && !string.IsNullOrWhiteSpace(value.ToString())).AsEnumerable();


            // Turns the values into an array once, so Any and Join do not run the filter twice.
            var enumValues = notNulLValues as object[] ?? notNulLValues.ToArray();
            if (!enumValues.Any())
            {
                return string.Empty;
            }

            // Trim removes only outer whitespace, e.g. "a", null, " ", "b" with separator ", "
            // gives "a, b".
            return string.Join<object>(parameter == null ? DefaultSeparator : parameter.ToString(), enumValues).Trim();
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
