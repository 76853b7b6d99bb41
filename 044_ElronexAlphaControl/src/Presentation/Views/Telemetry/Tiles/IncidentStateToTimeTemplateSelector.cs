namespace Elronex.AlphaControl.Presentation.Views.Telemetry.Tiles
{
	using Elronex.AlphaService.Telemetry.Devices;
	using System;
	using System.Globalization;
	using System.Windows;
	using System.Windows.Controls;
	using System.Windows.Data;

    /// <summary>
    /// Select DataTemple for a specific IncidentState.
    /// </summary>
    public class IncidentStateContentTemplateSelector : DataTemplateSelector
    {
        /// <summary>
        /// Gets or sets the template that is used when IncidentState is Activated.
        /// </summary>
        public DataTemplate ActivatedTemplate { get; set; }

        /// <summary>
        /// Gets or sets the template that is used when IncidentState is Started Breathing.
        /// </summary>
        public DataTemplate StartedBreathingTemplate { get; set; }

        /// <summary>
        /// Gets or sets the template that is used when IncidentState is On Location.
        /// </summary>
        public DataTemplate OnLocationTemplate { get; set; }

        /// <summary>
        /// Gets or sets the template that is used when IncidentState is on way back (retreat).
        /// </summary>
        public DataTemplate OnWayBackTemplate { get; set; }

        /// <summary>
        /// Gets or sets the template that is used when IncidentState is Finished.
        /// </summary>
        public DataTemplate FinishedTemplate { get; set; }

        /// <summary>
        /// Called to select a DataTemplate for a particular container and data object.
        /// </summary>
        /// <param name="item">The data content for which to select a template.</param>
        /// <param name="container">The container for the data content.</param>
        /// <returns>The chosen data template.</returns>
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            // A null item goes to the base selector, which returns null, so nothing is templated.
            if (item == null)
            {
                return base.SelectTemplate(item, container);
            }

            // This unboxing cast sits outside the try, so an item that is not an IcmIncidentState
            // throws to the caller instead of falling back.
            var incidentState = (IcmIncidentState)item;

            try
            {
                switch (incidentState)
                {
                    // None is handled on purpose rather than left to the base fallback, so
                    // the tile gets an explicitly empty template.
                    case IcmIncidentState.None:
                        {
                            // NOTE: We cannot return 'null' here! Always use a new empty DataTemplate instance instead.
                            return new DataTemplate();
                        }

                    // Each remaining state maps to exactly one configured template; a template not
                    // set in XAML comes back as null.
                    case IcmIncidentState.Activated:
                        {
                            return ActivatedTemplate;
                        }

                    case IcmIncidentState.StartedBreathing:
                        {
                            return StartedBreathingTemplate;
                        }

                    case IcmIncidentState.OnLocation:
                        {
                            return OnLocationTemplate;
                        }

                    case IcmIncidentState.OnWayBack:
                        {
                            return OnWayBackTemplate;
                        }

                    case IcmIncidentState.Finished:
                        {
                            return FinishedTemplate;
                        }
                }
            }
            catch
            {
                // do nothing
            }

            // Reached for numeric values outside the listed cases, and when a case throws.
            return base.SelectTemplate(item, container);
        }
    }

    /// <summary>
    /// A converter returning <see cref="Visibility.Collapsed"/> if <see cref="IcmIncidentState"/> is 'None'; otherwise <see cref="Visibility.Visible"/>.
    /// </summary>
    public class IncidentStateToVisibilityConverter : IValueConverter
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
            // Null counts as "no incident yet" and hides the element.
            if (value == null)
            {
                return Visibility.Collapsed;
            }

            // This cast sits outside the try, so a value of another type throws here and the catch
            // below never handles it.
            var incidentState = (IcmIncidentState)value;

            try
            {
                // Every state except None shows the element, including undefined numeric
                // values.
                return incidentState == IcmIncidentState.None ? Visibility.Collapsed : Visibility.Visible;
            }
            catch
            {
                return Visibility.Collapsed;
            }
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

    /// <summary>
    /// Converts a <see cref="IcmIncidentState"/> to text
    /// </summary>
    public class IncidentStateToTextConverter : IValueConverter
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
            // Null gives no text at all, unlike undefined states, which get the "none" text below.
            if (value == null)
            {
                return null;
            }

            var incidentState = (IcmIncidentState)value;

            try
            {
                // None has no case, so it shares the "none" text with undefined values.
                switch (incidentState)
                {
                    case IcmIncidentState.Activated:
                        {
                            return Properties.Resources.TelemetryContextItemIncidentStatusActivated;
                        }

                    case IcmIncidentState.StartedBreathing:
                        {
                            return Properties.Resources.TelemetryContextItemIncidentStatusBreathing;
                        }

                    case IcmIncidentState.OnLocation:
                        {
                            return Properties.Resources.TelemetryContextItemIncidentStatusOnLocation;
                        }

                    case IcmIncidentState.OnWayBack:
                        {
                            return Properties.Resources.TelemetryContextItemIncidentStatusRetreat;
                        }

                    case IcmIncidentState.Finished:
                        {
                            return Properties.Resources.TelemetryContextItemIncidentStatusFinished;
                        }
                }
            }
            catch
            {
                // do nothing
            }

            // Reused menu text for "none"; editing that resource changes this label too.
            return Properties.Resources.MenuItemGroupingTelemetryNone;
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
