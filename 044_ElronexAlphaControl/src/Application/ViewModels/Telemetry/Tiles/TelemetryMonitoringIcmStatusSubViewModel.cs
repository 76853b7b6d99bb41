/*
 * Gives the shared status tile a single-ICM data provider, so the tile shows stage times, cylinder
 * pressures and evacuation state for the items that provider returns. All behaviour is inherited
 * from TelemetryMonitoringItemStatusSubViewModel. The constructor only forwards the init values
 * and the provider, whose Items every base-class aggregate reads.
 */
using Caliburn.Micro;
using Elronex.A2.Core.Telemetry;
using Elronex.AlphaControl.Application.Services;
using Elronex.AlphaControl.Domain.Mapper;
using Elronex.AlphaControl.Foundation.CaliburnMicro;
using Elronex.AlphaControl.Presentation.Views.Telemetry.Tiles;
using Elronex.AlphaService.Telemetry;
using Elronex.AlphaService.Telemetry.Devices;
using Elronex.AlphaService.Telemetry.Devices.Handhelds;
using Elronex.AlphaService.Telemetry.Devices.Peripherals;
using Elronex.AlphaService.Telemetry.Messages;
using System.ComponentModel.Composition;

namespace Elronex.AlphaControl.Application.ViewModels.Telemetry.Tiles
{
  [View(ViewType = typeof (TileDetailsStatusView))]
  public class TelemetryMonitoringIcmStatusSubViewModel :
    TelemetryMonitoringItemStatusSubViewModel,
    ITelemetryMonitoringItemSubViewModelBase<ITelemetryMonitoringSingleIcmDataProvider>
  {
    public TelemetryMonitoringIcmStatusSubViewModel(
      ITelemetryMonitoringItemInitValues initValues,
      ITelemetryMonitoringSingleIcmDataProvider dataProvider) : base(initValues, dataProvider)
    {
    }
  }
}
