/*
 * Code-behind for the telemetry filter editor, plus value converters that turn a FilterType into a
 * visibility, a font weight, a flag, localized text or one of three configured objects. The view
 * behaves as an accordion: expanding one of its three expanders collapses the others.
 * ActivateViewFor opens the expander for a given filter type through the same handler. When
 * keyboard focus leaves the view, it closes itself by raising a click on its NavigateBack button.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Elronex.AlphaControl.Application.ViewModels.Telemetry;
using Elronex.Library.Extensions;

namespace Elronex.AlphaControl.Presentation.Views.Telemetry
{
    /// <summary>
    /// Interaction logic for TelemetryFilterEditView.xaml
    /// </summary>
    public partial class TelemetryFilterEditView :IFilterEditView
    {
        public TelemetryFilterEditView()
        {
            InitializeComponent();
        }

        private void TelemetryFilterEditView_OnLostFocus(object sender, RoutedEventArgs e)
        {
            // IsKeyboardFocusWithin is false only once focus has moved outside this view, so
            // moving between its own controls does not close it.
            if (!IsKeyboardFocusWithin) //Compare the new focused element with this scope and close
                //if it's not inside here
            {
                // Runs whatever is attached to NavigateBack's click, as if the user had clicked
                // it.
                NavigateBack.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, NavigateBack));
            }
        }

        private void TelemetryFilterEditView_OnLoaded(object sender, RoutedEventArgs e)
        {
        }

        private void Expander_OnExpanded(object sender, RoutedEventArgs e)
        {
            // Expanders that are still null are skipped, and each remaining expander stays open
            // only if it is the sender. For example, expanding ExpanderSectors collapses
            // ExpanderBaseStations and ExpanderGlobal.
            new[] { ExpanderBaseStations, ExpanderSectors, ExpanderGlobal }
            .Where(expander => expander != null)
            .ForEach(expander => expander.IsExpanded = expander == sender);
        }

        // Get Expander by FilterType
        public void ActivateViewFor(FilterType filterType)
        {
            // FilterType.Sections maps to ExpanderSectors; any other value leaves the expanders
            // unchanged.
            switch (filterType)
            {
                case FilterType.Global: Expander_OnExpanded(ExpanderGlobal, null); break;
                case FilterType.BaseStations: Expander_OnExpanded(ExpanderBaseStations, null); break;
                case FilterType.Sections: Expander_OnExpanded(ExpanderSectors, null); break;
            }
        }
    }

    public class FilterTypeToVisibilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            try
            {
                // Compares the value's name to the parameter case-sensitively, so
                // FilterType.Global with parameter "Global" gives Visible. A null value or a
                // non-string parameter throws and ends in UnsetValue.
                if (value.ToString() == (string)parameter)
                    return Visibility.Visible;
                else
                    return Visibility.Collapsed;
            }
            catch (Exception)
            {
                return DependencyProperty.UnsetValue;
            }
        }

        /// <summary>
        /// Only one-way use is supported; converting back throws.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }

    public class FilterTypeToBoldConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            try
            {
                FilterType toFilterType;
                // Parses the parameter case-insensitively, so "sections" matches
                // FilterType.Sections; a null or unknown name gives UnsetValue, as does a value
                // that fails the FilterType cast.
                if (!Enum.TryParse((string)parameter, true, out toFilterType))
                    return DependencyProperty.UnsetValue;

                if ((FilterType)value == toFilterType)
                    return FontWeights.Bold;

                return FontWeights.Normal;
            }
            catch (Exception)
            {
                return DependencyProperty.UnsetValue;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }

    public class FilterTypeToBoolConverter : IValueConverter
    {
        /// <summary>
        /// Results returned for a match and a mismatch; the constructor sets them to boxed true and
        /// false, and they can be replaced with other objects.
        /// </summary>
        public object True { get; set; }
        public object False { get; set; }

        public FilterTypeToBoolConverter()
        {
            True = true;
            False = false;
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            try
            {
                FilterType toFilterType;
                if (!Enum.TryParse((string)parameter, true, out toFilterType))
                    return DependencyProperty.UnsetValue;

                if ((FilterType)value == toFilterType)
                    return True;

                return False;
            }
            catch (Exception)
            {
                return DependencyProperty.UnsetValue;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }

    public class FilterTypeToTextConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A value that is not a FilterType throws from the cast, and values outside the three
            // cases give UnsetValue.
            switch ((FilterType)value)
            {
                case FilterType.Global: return Properties.Resources.TelemetryFilterTypeGlobal;
                case FilterType.BaseStations: return Properties.Resources.TelemetryFilterTypeBaseStations;
                case FilterType.Sections: return Properties.Resources.TelemetryFilterTypeSectors;
                default: return DependencyProperty.UnsetValue;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
    
    public class FilterTypeToObjectConverter : IValueConverter
    {
        public object BaseStations { get; set; }
        public object Sectors { get; set; }
        public object Global { get; set; }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The parameter only gates the conversion: null or a string that is not a FilterType
            // name gives UnsetValue, and the bound value alone picks Global, BaseStations or
            // Sectors.
            if(parameter == null)
                return DependencyProperty.UnsetValue;

            try
            {
                FilterType toFilterType;
                if (!Enum.TryParse((string)parameter, true, out toFilterType))
                    return DependencyProperty.UnsetValue;

                switch ((FilterType)value)
                {
                    case FilterType.Global: return Global;
                    case FilterType.BaseStations: return BaseStations;
                    case FilterType.Sections: return Sectors;
                }
            }
            catch
            {}

            // Reached for values outside the three cases and for any exception swallowed above.
            return DependencyProperty.UnsetValue;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Using == on object compares references, so only the very instances held in the
            // properties map back; anything else returns null.
            if (value == Global) return FilterType.Global;
            if (value == BaseStations) return FilterType.BaseStations;
            if (value == Sectors) return FilterType.Sections;

            return null;
        }
    }
}
