/*
 * Groups tiles into Good, Medium and Bad pressure bands through GroupByTelemetryPressureConverter,
 * set up with the given compliance. The three names are pre-added in that order so the groups show
 * even when empty.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Data;
using Elronex.AlphaService.Database;
using Elronex.AlphaService.Telemetry.Devices;

namespace Elronex.AlphaControl.Application
{
    public class GroupDescriptionTelemetryPressure : PropertyGroupDescription, IPropertyGroupDescription
    {
        /// <summary>
        /// Only changes to these properties make IsInvalid report true and cause the view to
        /// refresh.
        /// </summary>
        private readonly IList<string> _propertyNames = new List<string>
        {
            "CurrentPressure",
            "MaxPressure",
        };

        /// <summary>
        /// A null property path hands the whole tile to the converter instead of one property of
        /// it.
        /// </summary>
        public GroupDescriptionTelemetryPressure(PressureThresholdCompliance currentPressureThresholdCompliance)
            : base(null, new GroupByTelemetryPressureConverter{ CurrentPressureThresholdCompliance = currentPressureThresholdCompliance})
        {
            GroupNames.Add(GroupDescriptionTelemetryPressureType.Good);
            GroupNames.Add(GroupDescriptionTelemetryPressureType.Medium);
            GroupNames.Add(GroupDescriptionTelemetryPressureType.Bad);
        }

        public bool IsInvalid(IIcm icm, PropertyChangedEventArgs args)
        {
            // args must not be null here; CustomPivotCollectionViewSource.Invalidate checks for
            // null before asking.
            return _propertyNames.Contains(args.PropertyName);
        }
    }
}
