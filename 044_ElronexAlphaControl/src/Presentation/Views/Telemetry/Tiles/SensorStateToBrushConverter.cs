namespace Elronex.AlphaControl.Presentation.Views.Telemetry.Tiles
{
	using Elronex.AlphaControl.Application.ViewModels.Telemetry.Tiles;
	using System;
	using System.Globalization;
	using System.Windows.Data;
	using System.Windows.Media;

    /// <summary>
    /// A converter calculating a state brush (as Brush) based on the SensorState.
    /// </summary>
    /// <remarks>
    /// In case the value is 'Undefined' then return <see cref="UndefinedBrush"/>; else.
    /// </remarks>
    public class SensorStateToBrushConverter : IValueConverter
    {
        /// <summary>
        /// Gets or sets template used when state has no specific conversion.
        /// </summary>
        public Brush DefaultBrush { get; set; }

        /// <summary>
        /// Gets or sets template used when state is 'Warning'.
        /// </summary>
        public Brush WarningBrush { get; set; }

        /// <summary>
        /// Gets or sets template used when state is 'Alarm'.
        /// </summary>
        public Brush AlarmBrush { get; set; }

        /// <summary>
        /// Gets or sets template used when state is 'Undefined'.
        /// </summary>
        public Brush UndefinedBrush { get; set; }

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
            // Null shows no colour.
            if (value == null)
            {
                return Brushes.Transparent;
            }

            // An unguarded cast: a value that is not a SensorAlarmState throws.
            var state = (SensorAlarmState)value;

            // Undefined is handled before the switch so that it gets its own fallback to
            // transparent when UndefinedBrush is unset.
            if (state == SensorAlarmState.Undefined)
            {
                return this.UndefinedBrush ?? Brushes.Transparent;
            }

            switch (state)
            {
                // Warning and Alarm return their brush unchanged, even if it is null.
                case SensorAlarmState.Warning:
                    {
                        return this.WarningBrush;
                    }

                case SensorAlarmState.Alarm:
                    {
                        return this.AlarmBrush;
                    }
            }

            // Every other state uses DefaultBrush, or transparent when it is unset.
            return this.DefaultBrush ?? Brushes.Transparent;
        }

        /// <summary>
        /// Converts a value. 
        /// </summary>
        /// <param name="value">The value that is produced by the binding target.</param>
        /// <param name="targetType">The type to convert to.</param>
        /// <param name="parameter">The converter parameter to use.</param>
        /// <param name="culture">The culture to use in the converter.</param>
        /// <returns>A converted value. </returns>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
