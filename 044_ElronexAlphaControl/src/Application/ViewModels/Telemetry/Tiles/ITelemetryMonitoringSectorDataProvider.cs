/*
 * ICM data provider scoped to one sector, which it exposes.
 */
using Elronex.AlphaService.Telemetry;

namespace Elronex.AlphaControl.Application.ViewModels.Telemetry.Tiles
{
    public interface ITelemetryMonitoringSectorDataProvider : ITelemetryMonitoringIcmDataProvider
    {
        ISector Sector { get; }
    }
}
