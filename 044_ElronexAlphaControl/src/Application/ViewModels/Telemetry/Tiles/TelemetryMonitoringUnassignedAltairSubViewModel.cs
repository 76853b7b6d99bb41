/*
 * Pairs the Altair tile view with the data provider for unassigned items. All collecting, event
 * filtering and row building is inherited unchanged from the base Altair sub view model.
 */
using Elronex.AlphaControl.Foundation.CaliburnMicro;
using Elronex.AlphaControl.Presentation.Views.Telemetry.Tiles;

namespace Elronex.AlphaControl.Application.ViewModels.Telemetry.Tiles
{
    [View(ViewType = typeof(TileDetailsAltairView))]
    public class TelemetryMonitoringUnassignedAltairSubViewModel : TelemetryMonitoringItemAltairSubViewModel, ITelemetryMonitoringItemSubViewModelBase<ITelemetryMonitoringUnassignedDataProvider>
    {
        public TelemetryMonitoringUnassignedAltairSubViewModel(ITelemetryMonitoringItemInitValues initValues, ITelemetryMonitoringUnassignedDataProvider dataProvider) : base(initValues, dataProvider)
        {
        }
    }
}
