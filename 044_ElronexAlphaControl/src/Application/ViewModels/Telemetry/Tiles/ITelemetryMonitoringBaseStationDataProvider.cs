/*
 * ICM data provider scoped to one base station, which it exposes.
 */
using Elronex.AlphaService.Telemetry.Devices;

namespace Elronex.AlphaControl.Application.ViewModels.Telemetry.Tiles
{
    public interface ITelemetryMonitoringBaseStationDataProvider : ITelemetryMonitoringIcmDataProvider
    {
        IBaseStation BaseStation { get; }
    }
}
