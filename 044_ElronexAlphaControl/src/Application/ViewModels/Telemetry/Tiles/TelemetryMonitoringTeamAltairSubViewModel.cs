/*
 * Pairs the Altair tile view with a team data provider. Everything else comes from the base class,
 * which gathers the Altairs under the team's items and keeps the tile rows current.
 */
using Elronex.AlphaControl.Foundation.CaliburnMicro;
using Elronex.AlphaControl.Presentation.Views.Telemetry.Tiles;

namespace Elronex.AlphaControl.Application.ViewModels.Telemetry.Tiles
{
    [View(ViewType = typeof(TileDetailsAltairView))]
    public class TelemetryMonitoringTeamAltairSubViewModel : TelemetryMonitoringItemAltairSubViewModel, ITelemetryMonitoringItemSubViewModelBase<ITelemetryMonitoringTeamDataProvider>
    {
        public TelemetryMonitoringTeamAltairSubViewModel(ITelemetryMonitoringItemInitValues initValues, ITelemetryMonitoringTeamDataProvider dataProvider) : base(initValues, dataProvider)
        {
        }
    }
}
