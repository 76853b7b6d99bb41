using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Data;
using Elronex.AlphaService.Telemetry;
using Elronex.AlphaService.Telemetry.Devices;

namespace Elronex.AlphaControl.Application
{
    /// <summary>
    /// Groups tiles by incident state. The group names are added in order, so the groups always
    /// appear Activated, StartedBreathing, OnLocation, OnWayBack, even when empty.
    /// </summary>
    public class GroupDescriptionTelemetryState : PropertyGroupDescription, IPropertyGroupDescription
    {
        private readonly IList<string> _propertyNames = new List<string>
        {
            "DeviceStatus",
            "FinishedAt",
            "OnWayHomeStartedAt",
            "IncidentStartedAt",
            "StartBreathingRecognizedAt",
        };

        public GroupDescriptionTelemetryState()
            : base(null, new GroupByTelemetryStateConverter())
        {
            GroupNames.Add(IcmIncidentState.Activated);
            GroupNames.Add(IcmIncidentState.StartedBreathing);
            GroupNames.Add(IcmIncidentState.OnLocation);
            GroupNames.Add(IcmIncidentState.OnWayBack);
        }

        public bool IsInvalid(IIcm icm, PropertyChangedEventArgs args)
        {
            // Unlike the pressure grouping, this treats null args as affecting the grouping, so a
            // full refresh is requested.
            return args == null || _propertyNames.Contains(args.PropertyName);
        }
    }
}
