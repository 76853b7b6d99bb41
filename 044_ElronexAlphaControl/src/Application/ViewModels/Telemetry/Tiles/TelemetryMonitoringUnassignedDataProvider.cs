/*
 * Supplies as items the ICMs that the telemetry service lists in IcmsWithoutTeam. The constructor
 * hands the service to the base class, and only GetItems is overridden.
 */
using Caliburn.Micro;
using Elronex.A2.Core.Telemetry;
using Elronex.AlphaService.Telemetry.Devices;
using System.Collections.Generic;
using System.ComponentModel.Composition;

namespace Elronex.AlphaControl.Application.ViewModels.Telemetry.Tiles
{
  public class TelemetryMonitoringUnassignedDataProvider :
    TelemetryMonitoringIcmDataProvider,
    ITelemetryMonitoringUnassignedDataProvider
  {
    public TelemetryMonitoringUnassignedDataProvider(ITelemetryService telemetryService) : base(telemetryService)
    {
    }

    protected override IEnumerable<IIcm> GetItems()
    {
      return TelemetryService.IcmsWithoutTeam;
    }
  }
}
