/*
 * Picks the group-header template and header text for telemetry pivot groups.
 * `PivotGroupStyleTemplateSelector` reads the pressure threshold standard from the view model
 * behind the pivot control. It then chooses an incident-state or pressure header template based on
 * the type of the group's name. The two converters turn those group names into localized header
 * strings. The pressure converter takes the threshold standard as its converter parameter and
 * writes the matching limit into the resource text.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Elronex.AlphaControl.Application;
using Elronex.AlphaControl.Application.ViewModels.Telemetry;
using Elronex.AlphaControl.Presentation.Controls.PivotViewer;
using Elronex.AlphaControl.Properties;
using Elronex.AlphaService.Database;
using Elronex.AlphaService.Telemetry.Devices;

namespace Elronex.AlphaControl.Presentation.Views.Telemetry
{
    /// <summary>
    /// Chooses a header template for a `CollectionViewGroup` from the runtime type of its `Name`.
    /// Any other item falls back to the base selector.
    /// </summary>
    public class PivotGroupStyleTemplateSelector : DataTemplateSelector
    {
        public DataTemplate IncidentStateTemplate { get; set; }
        public DataTemplate PressureTemplate { get; set; }
        public DataTemplate PressureTemplateNfpa { get; set; }

        /// <summary>
        /// Starts from `En` and only overrides it when the container's `DataContext` is one of the
        /// two known view model types.
        /// </summary>
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            var currentPressureThresholdCompliance = PressureThresholdCompliance.En;

            // If `container` is not a `PivotItemsControl`, the `as` cast yields null and the
            // `DataContext` access throws. The empty catch then leaves the threshold at `En`, so
            // template selection still goes ahead.
            try
            {
                var pivotItemsControl = container as PivotItemsControl;

                TelemetryMonitoringViewModel monitoringViewModel = pivotItemsControl.DataContext as TelemetryMonitoringViewModel;
                if(monitoringViewModel != null)
                {
                    currentPressureThresholdCompliance = monitoringViewModel.CurrentPressureThresholdCompliance;
                }
                else
                {
                    // The monitoring view model is tried first. A team-details view model is only
                    // consulted when the monitoring one is absent.
                    var teamDetailsViewModel = pivotItemsControl.DataContext as TelemetryTeamDetailsViewModelBase;
                    if(teamDetailsViewModel != null)
                    {
                        currentPressureThresholdCompliance = teamDetailsViewModel.CurrentPressureThresholdCompliance;
                    }
                }   
            }
            catch (System.Exception)
            {
            }

            var group = item as System.Windows.Data.CollectionViewGroup;
            if(group != null)
            {
                if(group.Name is IcmIncidentState)
                {
                    return IncidentStateTemplate;
                }

                // Pressure groups get one of two templates. `En` uses `PressureTemplate`, and
                // every other compliance value uses `PressureTemplateNfpa`.
                if(group.Name is GroupDescriptionTelemetryPressureType)
                {
                    if(currentPressureThresholdCompliance == PressureThresholdCompliance.En)
                    {
                        return PressureTemplate;
                    }

                    return PressureTemplateNfpa;
                }
            }

            return base.SelectTemplate(item, container);
        }
    }

    /// <summary>
    /// Maps an `IcmIncidentState` group name to its localized group caption. A null value passes
    /// through as null.
    /// </summary>
    public class GroupingIncidentStateToTextConverter : IValueConverter
    {
        public object Convert(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value == null)
            {
                return null;
            }

            try
            {
                // A value that is not an `IcmIncidentState` makes the unboxing cast throw, and the
                // catch below turns that into the "none" caption.
                switch ((IcmIncidentState)value)
                {
                    case IcmIncidentState.Activated:
                        return Resources.TelemetryGroupDescriptionIncidentStatusActivated;   
                    case IcmIncidentState.StartedBreathing:
                        return Resources.TelemetryGroupDescriptionIncidentStatusBreathing;
                    case IcmIncidentState.OnLocation:
                        return Resources.TelemetryGroupDescriptionIncidentStatusOnLocation;
                    case IcmIncidentState.OnWayBack:
                        return Resources.TelemetryGroupDescriptionIncidentStatusRetreat;
                    case IcmIncidentState.Finished:
                        return Resources.TelemetryGroupDescriptionIncidentStatusFinished;
                    default:
                        return Resources.TelemetryContextItemIncidentStatusActivated;
                }
            }
            catch
            {
                return Resources.TelemetryGroupDescriptionIncidentStatusNone;
            }
        }

        public object ConvertBack(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new System.NotImplementedException();
        }
    }

    /// <summary>
    /// Builds a pressure group caption by inserting a threshold into the resource format string.
    /// The converter parameter selects which standard's threshold is used.
    /// </summary>
    public class GroupingPressureGroupToTextConverter : IValueConverter
    {
        public object Convert(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value == null)
            {
                return null;
            }

            var pressureThresholdCompliance = PressureThresholdCompliance.En;

            // A missing or wrongly typed parameter makes the cast throw, so the caption falls back
            // to the `En` thresholds.
            try
            {
                pressureThresholdCompliance = (PressureThresholdCompliance)parameter;
            }
            catch
            {
            }

            try
            {
                // `resource` starts as the Good text, so the Good case only has to set the
                // threshold.
                string resource = Resources.TelemetryGroupDescriptionPressureTypeGood;
                string percent;

                // Example: `Medium` with an `Nfpa` parameter formats the Medium resource with
                // "35%". The same value with `En` uses "1/3", and `Good` with `En` uses "2/3".
                switch ((GroupDescriptionTelemetryPressureType)value)
                {
                    case GroupDescriptionTelemetryPressureType.Good:
                        percent = pressureThresholdCompliance == PressureThresholdCompliance.Nfpa ? "50%" : "2/3";
                        break;
                    case GroupDescriptionTelemetryPressureType.Medium:
                        resource = Resources.TelemetryGroupDescriptionPressureTypeMedium;
                        percent = pressureThresholdCompliance == PressureThresholdCompliance.Nfpa ? "35%" : "1/3";
                        break;
                    case GroupDescriptionTelemetryPressureType.Bad:
                        resource = Resources.TelemetryGroupDescriptionPressureTypeBad;
                        percent = pressureThresholdCompliance == PressureThresholdCompliance.Nfpa ? "35%" : "1/3";
                        break;
                    // Pressure types outside Good, Medium and Bad produce no caption.
                    default:
                        return null;
                }
                
                return string.Format(resource, percent);
            }
            catch
            {
                return null;
            }    
        }

        public object ConvertBack(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new System.NotImplementedException();
        }
    }
}
