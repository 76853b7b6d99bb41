/*
 * Converts an integer gas-type code into text for a WPF binding, looking up the gas record through
 * a lazily resolved telemetry service. Convert tries three formats in turn: the binding parameter,
 * then the DisplayFormat property, then the short name. Each try goes through GetSensorGasData,
 * which returns null for an unknown or empty format or a missing record, so the ?? chain moves on
 * to the next. Converting back is not supported.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using Elronex.AlphaControl.Domain.AlphaService;
using Elronex.AlphaService.Telemetry.Devices.Peripherals;
using Elronex.Library;

namespace Elronex.AlphaControl.Presentation.Converters
{
    public class AltairSensorGasTypeToStringConverter : IValueConverter
    {
        private const string ParameterLong = "Long";
        private const string ParameterShort = "Short";
        private const string ParameterRaw = "Raw";
        private const string ParameterType = "Type";
        private const string ParameterDimension = "Dimension";

        /// <summary>
        /// Resolved from ServiceLocator on first use and then cached for this converter instance's
        /// lifetime.
        /// </summary>
        private ITelemetryAltairGasData altairGasData;
        private ITelemetryAltairGasData AltairGasData
        {
            get
            {
                if (altairGasData == null)
                {
                    altairGasData = ServiceLocator.Instance.Resolve<ITelemetryAltairGasData>();
                }
                return altairGasData;
            }
        }

        public string DisplayFormat { get; set; }

        #region Implementation of IValueConverter

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Any value that is not a boxed int, including null, yields null, so the target shows
            // nothing.
            var gasType = value as int?;
            if (!gasType.HasValue)
            {
                return null;
            }
            var gasData = AltairGasData.GasDataByType(gasType.Value);
            // Example: parameter "Raw" gives the code as text. An unrecognised parameter with
            // DisplayFormat unset falls through to "Short". If no record exists for the code, all
            // three tries return null.
            return GetSensorGasData(gasType.Value, gasData, (string)parameter) ?? GetSensorGasData(gasType.Value, gasData, DisplayFormat) ?? GetSensorGasData(gasType.Value, gasData, ParameterShort);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        #endregion Implementation of IValueConverter

        #region Private methods

        private string GetSensorGasData(int gasType, IAltairSensorGasData gasData, string parameter)
        {
            if (string.IsNullOrWhiteSpace(parameter) || gasData == null)
            {
                return null;
            }
            // Matching is case-sensitive, so "long" matches no case and returns null.
            switch (parameter)
            {
                case ParameterRaw:
                    return gasType.ToString();

                case ParameterType:
                    return gasData.GasType;

                case ParameterLong:
                    return gasData.Name;

                case ParameterDimension:
                    return gasData.Dimension;

                case ParameterShort:
                    return gasData.ShortName;
            }
            return null;
        }

        #endregion Private methods
    }
}
