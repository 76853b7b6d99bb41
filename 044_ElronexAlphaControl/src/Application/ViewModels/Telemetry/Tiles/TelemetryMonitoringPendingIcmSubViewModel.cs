/*
 * Supplies the detail view for a pending ICM tile; it takes no provider, holds no data and keeps
 * no state, so its Invalidate has nothing to refresh.
 */
using System.ComponentModel.Composition;

using Elronex.A2.Core.Telemetry;
using Elronex.AlphaControl.Domain;
using Elronex.AlphaControl.Foundation.CaliburnMicro;
using Elronex.AlphaControl.Presentation.Views.Telemetry.Tiles;
using Elronex.AlphaService.Telemetry;
using Elronex.AlphaControl.Foundation.Extensions;
using Elronex.AlphaService.Telemetry.Devices;

namespace Elronex.AlphaControl.Application.ViewModels.Telemetry.Tiles
{
	[View(ViewType = typeof(TileDetailsIcmPendingView))]
	public class TelemetryMonitoringPendingIcmSubViewModel : ViewModelBase, ITelemetryMonitoringItemSubViewModelBase<ITelemetryMonitoringSingleIcmDataProvider>
	{
		public void Invalidate()
		{
		}
	}
}
