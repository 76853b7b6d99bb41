namespace Elronex.AlphaControl.Presentation.Converters
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Globalization;
    using System.Windows.Data;

    using Caliburn.Micro;

    using Elronex.AlphaControl.Domain.AlphaService;

    /// <summary>
    /// Takes a raw altair value and converts it to a string
    /// </summary>
    [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1402:FileMayOnlyContainASingleClass", Justification = "Reviewed: It is the way it should be.")]
    public class AltairSensorRawValueToStringMultiConverter : IMultiValueConverter
    {
        /// <summary>
        /// The long parameter.
        /// </summary>
        private const string ParameterLong = "Long";

        /// <summary>
        /// The short parameter.
        /// </summary>
        private const string ParameterShort = "Short";

        /// <summary>
        /// The raw parameter.
        /// </summary>
        private const string ParameterRaw = "Raw";

        /// <summary>
        /// The formatted parameter.
        /// </summary>
        private const string ParameterFormatted = "Formatted";

        /// <summary>
        /// Converts the specified value.
        /// </summary>
        /// <param name="values">The values: raw value and sensor ID.</param>
        /// <param name="targetType">Type of the target.</param>
        /// <param name="parameter">The parameter: Raw, Long, Short or Formatted.</param>
        /// <param name="culture">The culture.</param>
        /// <returns>Returns a string representation of the value.</returns>
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // Expects exactly the raw value and then the sensor id; any other count gives null.
            if (values.Length != 2)
            {
                return null;
            }

            // Each value that is not an int, such as an unset binding placeholder, gives null.
            var rawValue = values[0] as int?;
            if (!rawValue.HasValue)
            {
                return null;
            }

            var sensorId = values[1] as int?;
            if (!sensorId.HasValue)
            {
                return null;
            }

            // The translator is resolved on every conversion because a converter created from XAML
            // cannot take constructor injection.
            var translator = IoC.Get<ITelemetryAltairGasData>();
            var serialization = (string)parameter;

            switch (serialization)
            {
                // Raw returns the int unchanged, not a string.
                case ParameterRaw:
                    return rawValue.Value;

                case ParameterShort:
                    return translator.ShortFormat(sensorId.Value, rawValue.Value, null);

                case ParameterLong:
                    return translator.LongFormat(sensorId.Value, rawValue.Value, null);

                // Formatted, a missing parameter or any unrecognised string all fall back to the
                // display format; matching is case-sensitive.
                default:
                    return translator.GetValueForDisplay(sensorId.Value, rawValue.Value, null);
            }
        }

        /// <summary>
        /// The convert back.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="targetTypes">The target types.</param>
        /// <param name="parameter">The parameter.</param>
        /// <param name="culture">The culture.</param>
        /// <returns>
        /// The <see cref="object" />.
        /// </returns>
        /// <exception cref="NotImplementedException">This converter does not support converting back.</exception>
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
