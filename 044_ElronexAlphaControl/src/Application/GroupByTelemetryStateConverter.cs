/*
 * Turns a team, unassigned, ICM or sector tile into an IcmIncidentState group key. It reads the
 * IncidentState of the tile's first sub view implementing ITelemetryMonitoringSubViewModelMain.
 * The key is always one of the four names GroupDescriptionTelemetryState registers, so every tile
 * lands in an existing group. The conversion works one way only.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using Elronex.AlphaControl.Application.ViewModels.Telemetry.Tiles;
using Elronex.AlphaService.Telemetry.Devices;
using Elronex.Library.Extensions;
using Elronex.AlphaControl.Application.ViewModels.Telemetry;

namespace Elronex.AlphaControl.Application
{
    public class GroupByTelemetryStateConverter : IValueConverter
    {
        /// <summary>
        /// Sector tiles are grouped here too, unlike in the pressure converter. Any state other
        /// than StartedBreathing, OnLocation or OnWayBack, including unknown values, falls back to Activated.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Tried in order; each cast is null for other types, so at most one lookup supplies
            // the sub view.
            var subView = GetSubView(value as TelemetryMonitoringTeamViewModel);
            subView = subView ?? GetSubView(value as TelemetryMonitoringUnassignedViewModel);
            subView = subView ?? GetSubView(value as TelemetryMonitoringIcmViewModel);
            subView = subView ?? GetSubView(value as TelemetryMonitoringSectorViewModel);
            if (subView != null)
            {
                // Each case returns its own constant, so the set of keys stays closed to the
                // registered group names.
                switch (subView.IncidentState)
                {
                    case IcmIncidentState.OnLocation:
                        return IcmIncidentState.OnLocation;
                    case IcmIncidentState.OnWayBack:
                        return IcmIncidentState.OnWayBack;
                    case IcmIncidentState.StartedBreathing:
                        return IcmIncidentState.StartedBreathing;
                }
            }
            return IcmIncidentState.Activated;
        }

        /// <summary>
        /// Only used for grouping, which never converts back.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        ITelemetryMonitoringSubViewModelMain GetSubView(TelemetryMonitoringTeamViewModel viewModel)
        {
            if (viewModel != null)
            {
                return viewModel.Items.FirstOfTypeOrNull<ITelemetryMonitoringSubViewModelMain>();
            }
            return null;
        }

        ITelemetryMonitoringSubViewModelMain GetSubView(TelemetryMonitoringUnassignedViewModel viewModel)
        {
            if (viewModel != null)
            {
                return viewModel.Items.FirstOfTypeOrNull<ITelemetryMonitoringSubViewModelMain>();
            }
            return null;
        }

        /// <summary>
        /// Only this converter has a sector overload; the pressure converter groups sector tiles as
        /// Good.
        /// </summary>
        ITelemetryMonitoringSubViewModelMain GetSubView(TelemetryMonitoringSectorViewModel viewModel)
        {
            if (viewModel != null)
            {
                return viewModel.Items.FirstOfTypeOrNull<ITelemetryMonitoringSubViewModelMain>();
            }
            return null;
        }

        ITelemetryMonitoringSubViewModelMain GetSubView(TelemetryMonitoringIcmViewModel viewModel)
        {
            if (viewModel != null)
            {
                return viewModel.Items.FirstOfTypeOrNull<ITelemetryMonitoringSubViewModelMain>();
            }
            return null;
        }
    }
}
