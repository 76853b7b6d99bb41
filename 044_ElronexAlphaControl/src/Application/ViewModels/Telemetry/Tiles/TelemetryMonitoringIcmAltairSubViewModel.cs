/*
 * Pairs the Altair tile view with a data provider for a single ICM. It adds no behaviour of its
 * own: the base class collects the Altair devices, builds the sensor rows and tracks updates.
 */
using Elronex.AlphaControl.Foundation.CaliburnMicro;
using Elronex.AlphaControl.Presentation.Views.Telemetry.Tiles;

namespace Elronex.AlphaControl.Application.ViewModels.Telemetry.Tiles
{
    [View(ViewType = typeof(TileDetailsAltairView))]
    public class TelemetryMonitoringIcmAltairSubViewModel : TelemetryMonitoringItemAltairSubViewModel, ITelemetryMonitoringItemSubViewModelBase<ITelemetryMonitoringSingleIcmDataProvider>
    {
        public TelemetryMonitoringIcmAltairSubViewModel(ITelemetryMonitoringItemInitValues initValues, ITelemetryMonitoringSingleIcmDataProvider dataProvider) : base(initValues, dataProvider)
        {
        }
    }
}
