/*
 * Two data providers feed ICM lists to sector tiles. One returns the ICMs the telemetry service
 * assigns to a given sector; the other builds a sector under UnassignedSectorId with a localized
 * name and returns the ICMs that have no sector. Neither applies the monitoring filter, so every
 * item reaches the tile. Dispose runs the base cleanup first and then clears Sector.
 */
using System.Collections.Generic;
using System.Linq;
using Elronex.A2.Core.Telemetry;
using Elronex.AlphaService.Telemetry;
using Elronex.AlphaService.Telemetry.Devices;
using Elronex.AlphaControl.Properties;

namespace Elronex.AlphaControl.Application.ViewModels.Telemetry.Tiles
{
	public class TelemetryMonitoringSectorDataProvider : TelemetryMonitoringIcmDataProvider, ITelemetryMonitoringSectorDataProvider
	{
		public TelemetryMonitoringSectorDataProvider(ITelemetryService telemetryService, ISector sector)
			: base(telemetryService)
		{
			Sector = sector;
		}

		#region ISectorDataProvider Implementation
		public ISector Sector { get; private set; }
		#endregion

		#region IDisposable Implementation
		public override void Dispose()
		{
			base.Dispose();
			Sector = null;
		}
		#endregion

		#region Overrides
		protected override IEnumerable<IIcm> GetItems()
		{
			// Once Dispose has cleared Sector, the provider yields an empty sequence instead of
			// querying the service.
			return Sector != null ? TelemetryService.GetIcmsOfSector(Sector) : Enumerable.Empty<IIcm>();
		}

		protected override IEnumerable<IIcm> FilterItems(ITelemetryMonitoringFilter filter, IEnumerable<IIcm> items)
		{
			return items;
		}
		#endregion
	}

	public class TelemetryMonitoringSectorUnassignedDataProvider : TelemetryMonitoringIcmDataProvider, ITelemetryMonitoringSectorDataProvider
	{
		public TelemetryMonitoringSectorUnassignedDataProvider(ITelemetryService telemetryService)
			: base(telemetryService)
		{
			// Created here rather than taken from the service;
			// TelemetryMonitoringSectorMainSubViewModel compares Sector.Id with UnassignedSectorId
			// to recognise this tile.
			Sector = new Sector { Id = global::Elronex.A2.Core.Telemetry.TelemetryService.UnassignedSectorId, Name = Resources.TelemetrySectorNameUnassigned };
		}

		#region ISectorDataProvider Implementation
		public ISector Sector { get; private set; }
		#endregion

		#region IDisposable Implementation
		public override void Dispose()
		{
			base.Dispose();
			Sector = null;
		}
		#endregion

		#region Overrides
		protected override IEnumerable<IIcm> GetItems()
		{
			return TelemetryService.IcmsWithoutSector;
		}

		protected override IEnumerable<IIcm> FilterItems(ITelemetryMonitoringFilter filter, IEnumerable<IIcm> items)
		{
			return items;
		}
		#endregion
	}
}
