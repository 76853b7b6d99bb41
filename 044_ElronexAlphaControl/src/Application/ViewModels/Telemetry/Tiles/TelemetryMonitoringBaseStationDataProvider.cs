/*
 * Supplies the ICMs of one base station to the inherited ICM monitoring pipeline. GetItems reads
 * the station's Icms collection, or returns an empty sequence once Dispose has cleared the
 * station. FilterItems passes every item through unchanged, so the filter argument has no effect
 * here.
 */
using System.Collections.Generic;
using System.Linq;
using Elronex.A2.Core.Telemetry;
using Elronex.AlphaService.Telemetry.Devices;

namespace Elronex.AlphaControl.Application.ViewModels.Telemetry.Tiles
{
	public class TelemetryMonitoringBaseStationDataProvider : TelemetryMonitoringIcmDataProvider, ITelemetryMonitoringBaseStationDataProvider
	{
		public TelemetryMonitoringBaseStationDataProvider(ITelemetryService telemetryService, IBaseStation baseStation) : base(telemetryService)
		{
			this.BaseStation = baseStation;
		}

		public IBaseStation BaseStation { get; private set; }

		public override void Dispose()
		{
			base.Dispose();

			this.BaseStation = null;
		}

		protected override IEnumerable<IIcm> GetItems()
		{
			return this.BaseStation != null ? this.BaseStation.Icms.ToSyncEnumerable() : Enumerable.Empty<IIcm>();
		}

		protected override IEnumerable<IIcm> FilterItems(ITelemetryMonitoringFilter filter, IEnumerable<IIcm> items)
		{
			return items;
		}
	}
}
