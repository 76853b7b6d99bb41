namespace Elronex.AlphaControl.Presentation.Views.Telemetry.Tiles
{
	using Elronex.AlphaService.Telemetry.Messages;
	using System;
	using System.Globalization;
	using System.Windows;
	using System.Windows.Controls;
	using System.Windows.Data;
	using System.Windows.Media;

    /// <summary>
    /// Select DataTemple for a specific evacuation state.
    /// </summary>
    public class EvacuationStateTemplateSelector : DataTemplateSelector
    {
        /// <summary>
        /// Gets or sets the template that is used when the evacuation state is 'requested'.
        /// </summary>
        public DataTemplate RequestedTemplate { get; set; }

        /// <summary>
        /// Gets or sets the template that is used when the evacuation state is 'received'.
        /// </summary>
        public DataTemplate ReceivedTemplate { get; set; }

        /// <summary>
        /// Gets or sets the template that is used when the evacuation state is 'confirmed'.
        /// </summary>
        public DataTemplate ConfirmedTemplate { get; set; }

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

            // This cast sits outside the try; a value that is not an evacuation state throws to
            // the caller.
            var evacuationState = (TelemetryStateIcmEvacuation)item;

            try
            {
                switch (evacuationState)
                {
                    // Unknown gets an empty template, so no evacuation indicator is drawn.
                    case TelemetryStateIcmEvacuation.NONE:
                        {
                            // NOTE: We cannot return 'null' here! Always use a new empty DataTemplate instance instead.
                            return new DataTemplate();
                        }

                    case TelemetryStateIcmEvacuation.REQUESTED:
                        {
                            return RequestedTemplate;
                        }

                    case TelemetryStateIcmEvacuation.RECEIVED:
                        {
                            return ReceivedTemplate;
                        }

                    case TelemetryStateIcmEvacuation.CONFIRMED:
                        {
                            return ConfirmedTemplate;
                        }
                }
            }
            catch
            {
                // do nothing
            }

            // Reached for values with no case and when a case throws.
            return base.SelectTemplate(item, container);
        }
    }

    /// <summary>
    /// A converter calculating the a trnasparent or completed state brush (as Brush).
    /// </summary>
    public class EvacuationToBrushConverter : IValueConverter
    {
        /// <summary>
        /// Gets or sets Brush used when evacucation state is 'Requested'.
        /// </summary>
        public Brush RequestedBrush { get; set; }

        /// <summary>
        /// Gets or sets Brush used when evacucation state is 'Received'.
        /// </summary>
        public Brush ReceivedBrush { get; set; }

        /// <summary>
        /// Gets or sets Brush used when evacucation state is 'Confirmed'.
        /// </summary>
        public Brush ConfirmedBrush { get; set; }

        /// <summary>
        /// Converts a value.
        /// </summary>
        /// <param name="value">The value produced by the binding source.</param>
        /// <param name="targetType">The type of the binding target property.</param>
        /// <param name="parameter">The converter parameter to use (transparent when parameter.state is greater than value state; otherwise the brush of parameter.state).</param>
        /// <param name="culture">The culture to use in the converter.</param>
        /// <returns>A converted value.</returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Null is treated as "no evacuation step reached".
            if (value == null)
            {
                return Brushes.Transparent;
            }

            TelemetryStateIcmEvacuation testEvacuationState;

            // The parameter must be a state name string, matched ignoring case; a null or unknown
            // name leaves every step transparent.
            var state = (string)parameter;
            if (!Enum.TryParse(state, true, out testEvacuationState))
            {
                return Brushes.Transparent;
            }

            // This cast sits outside the try, so a value of another type throws.
            var teValue = (TelemetryStateIcmEvacuation)value;
            // Relies on enum order Requested < Received < Confirmed, so each step lights once the
            // current state reaches it. Example: parameter "Received" with value Requested gives
            // transparent; with value Confirmed it gives ReceivedBrush.
            if (testEvacuationState > teValue)
            {
                return Brushes.Transparent;
            }

            try
            {
                // A parameter of Unknown passes the order test but has no case, so it stays
                // transparent.
                switch (testEvacuationState)
                {
                    case TelemetryStateIcmEvacuation.REQUESTED:
                        {
                            return RequestedBrush;
                        }

                    case TelemetryStateIcmEvacuation.RECEIVED:
                        {
                            return ReceivedBrush;
                        }

                    case TelemetryStateIcmEvacuation.CONFIRMED:
                        {
                            return ConfirmedBrush;
                        }
                }
            }
            catch
            {
                // do nothing
            }

            return Brushes.Transparent;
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
