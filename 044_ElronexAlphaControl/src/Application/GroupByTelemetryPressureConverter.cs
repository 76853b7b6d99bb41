/*
 * Turns a tile view model into a pressure group key for WPF grouping. A team, unassigned or ICM
 * tile is reduced to its first sub view implementing ITelemetryMonitoringSubViewModelMain. The
 * cylinder's current pressure, taken as a percentage of its maximum, is then sorted into Good,
 * Medium or Bad using bands that depend on the compliance setting. Tiles with no such sub view or
 * no cylinder are grouped as Good.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using Elronex.AlphaService.Telemetry;
using Elronex.AlphaControl.Application.ViewModels.Telemetry.Tiles;
using Elronex.Device.AlphaBase.Messages;
using Elronex.AlphaService.Database;
using Elronex.Library.Extensions;
using Elronex.AlphaControl.Application.ViewModels.Telemetry;

namespace Elronex.AlphaControl.Application
{
    public class GroupByTelemetryPressureConverter : IValueConverter
    {
        /// <summary>
        /// Chooses which band thresholds GetPressureType applies; set once when
        /// GroupDescriptionTelemetryPressure builds this converter.
        /// </summary>
        public PressureThresholdCompliance CurrentPressureThresholdCompliance { get; set; }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var subView = GetSubView(value as TelemetryMonitoringTeamViewModel);
            // Each cast yields null for other types, so the first matching tile type wins; a value
            // matching none stays null and ends up as Good.
            subView = subView ?? GetSubView(value as TelemetryMonitoringUnassignedViewModel);
            subView = subView ?? GetSubView(value as TelemetryMonitoringIcmViewModel);
            if (subView != null)
            {
                return subView.Cylinder == null ? GroupDescriptionTelemetryPressureType.Good : GetPressureType(subView.Cylinder.MaxPressure, subView.Cylinder.CurrentPressure);
            }
            return GroupDescriptionTelemetryPressureType.Good;
        }

        /// <summary>
        /// Grouping only reads keys, so the reverse conversion is never needed.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        GroupDescriptionTelemetryPressureType GetPressureType(IPressure maxPressure, IPressure currentPressure)
        {
            // Example: max 300 psi and current 150 psi give 100/300*150 = 50. Clipping to 0..100
            // makes readings above the maximum count as 100.
            int pressurePercentage = (int)Math.Truncate(100d / maxPressure.Psi * currentPressure.Psi);
            return GetPressureType(pressurePercentage.ClipToRange(0, 100));
        }

        GroupDescriptionTelemetryPressureType GetPressureType(int pressurePercentage)
        {
            // Example: at 34 percent, En gives Medium (above 33) but the other rule gives Bad
            // (below 35); at 60 percent, En gives Medium and the other rule gives Good.
            if (CurrentPressureThresholdCompliance == PressureThresholdCompliance.En)
            {
                if (pressurePercentage > 66)
                {
                    return GroupDescriptionTelemetryPressureType.Good;
                }
                if (pressurePercentage > 33)
                {
                    return GroupDescriptionTelemetryPressureType.Medium;
                }
                return GroupDescriptionTelemetryPressureType.Bad;
            }
            if (pressurePercentage >= 50)
            {
                return GroupDescriptionTelemetryPressureType.Good;
            }
            if (pressurePercentage >= 35)
            {
                return GroupDescriptionTelemetryPressureType.Medium;
            }
            return GroupDescriptionTelemetryPressureType.Bad;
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
