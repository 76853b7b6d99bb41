/*
 * Wraps a single TelemetryIncidentDataViewModel as its only child: the constructor builds it from
 * the same locator, shell and telemetry service, adds it to Items and activates it at once.
 */
using Elronex.A2.Core.Telemetry;
using Elronex.AlphaControl.Application.ViewModels;
using Elronex.Library;

namespace Elronex.AlphaControl.Application.ViewModels.Telemetry
{
    public class TelemetryIncidentDataConductor : TelemetryEditChildViewModel
    {
        public TelemetryIncidentDataConductor(IServiceLocator serviceLocator, IEditShell shell, ITelemetryService telemetryService) : base(serviceLocator, null)
        {
            Items.Add(new TelemetryIncidentDataViewModel(serviceLocator, shell, telemetryService));

            ActivateItem(Items[0]);
        }
    }
}
