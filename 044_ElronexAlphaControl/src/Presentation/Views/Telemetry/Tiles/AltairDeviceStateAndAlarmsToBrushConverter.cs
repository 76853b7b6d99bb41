namespace Elronex.AlphaControl.Presentation.Views.Telemetry.Tiles
{
	using Elronex.AlphaControl.Application.ViewModels.Telemetry.Tiles;
	using static Elronex.Device.AlphaBase.Messages.IcmStatus;
	using System;
	using System.Collections.Generic;
	using System.Globalization;
	using System.Linq;
	using System.Windows;
	using System.Windows.Data;
	using System.Windows.Media;

    /// <summary>
    /// A converter calculating a state brush (as Brush) based on the AltairDeviceAlarms alarm states.
    /// </summary>
    public class AltairDeviceStateAndAlarmsToBrushConverter : IMultiValueConverter
    {
        /// <summary>
        /// Gets or sets Brush used for when AltairDeviceAlarms contains 'Diagnostic'.
        /// </summary>
        public Brush WarningBrush { get; set; }

        /// <summary>
        /// Gets or sets Brush used for when AltairDeviceAlarms contains 'Fault'.
        /// </summary>
        public Brush AlarmBrush { get; set; }

        private readonly IEnumerable<AltairDeviceState> EmptyStates =
            Enumerable.Empty<AltairDeviceState>();

        private readonly IEnumerable<AltairDeviceAlarm> EmptyAlarms =
            Enumerable.Empty<AltairDeviceAlarm>();

        /// <summary>
        /// Converts a value.
        /// </summary>
        /// <param name="values">The values produced by the binding source.</param>
        /// <param name="targetType">The type of the binding target property.</param>
        /// <param name="parameter">The converter parameter to use.</param>
        /// <param name="culture">The culture to use in the converter.</param>
        /// <returns>A converted value.</returns>
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            try
            {
                // Two inputs are expected: states first, alarms second. Fewer values throw
                // IndexOutOfRange, which the catch turns into the fallback.
                var states = values[0] == DependencyProperty.UnsetValue ? this.EmptyStates : (IEnumerable<AltairDeviceState>)values[0];
                var alarms = values[1] == DependencyProperty.UnsetValue ? this.EmptyAlarms : (IEnumerable<AltairDeviceAlarm>)values[1];

                // A source that resolved to null, rather than unset, also gives the fallback.
                if (states == null ||
                    alarms == null)
                {
                    return parameter ?? Brushes.Transparent;
                }

                // With no device states, the fallback wins even when alarms are present.
                if (states.Any() == false)
                {
                    return parameter ?? Brushes.Transparent;
                }

                // All devices Lost takes priority and warns before alarms are looked at; a mix
                // with any non-Lost state goes on to the alarm checks.
                if (states.All(state => state == AltairDeviceState.Lost))
                {
                    return this.WarningBrush;
                }

                if (alarms.Contains(AltairDeviceAlarm.Fault))
                {
                    return this.AlarmBrush;
                }

                if (alarms.Contains(AltairDeviceAlarm.Diagnostic))
                {
                    return this.WarningBrush;
                }

                return parameter ?? Brushes.Transparent;
            }
            catch
            {
                // do nothing
            }

            return parameter ?? Brushes.Transparent;
        }

        /// <summary>
        /// Converts a value. 
        /// </summary>
        /// <param name="value">The value that is produced by the binding target.</param>
        /// <param name="targetTypes">The types to convert to.</param>
        /// <param name="parameter">The converter parameter to use.</param>
        /// <param name="culture">The culture to use in the converter.</param>
        /// <returns>A converted value. </returns>
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
