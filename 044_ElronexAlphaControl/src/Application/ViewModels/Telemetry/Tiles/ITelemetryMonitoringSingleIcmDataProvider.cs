/*
 * ICM data provider for a single ICM, exposed as Icm.
 */
using Elronex.AlphaService.Telemetry.Devices;

namespace Elronex.AlphaControl.Application.ViewModels.Telemetry.Tiles
{
    public interface ITelemetryMonitoringSingleIcmDataProvider : ITelemetryMonitoringIcmDataProvider
    {
        IIcm Icm { get; }
    }
}
