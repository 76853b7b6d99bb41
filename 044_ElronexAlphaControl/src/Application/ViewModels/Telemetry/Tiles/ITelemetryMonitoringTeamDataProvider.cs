/*
 * ICM data provider scoped to one team, which it exposes.
 */
using Elronex.AlphaService.Telemetry;

namespace Elronex.AlphaControl.Application.ViewModels.Telemetry.Tiles
{
    public interface ITelemetryMonitoringTeamDataProvider : ITelemetryMonitoringIcmDataProvider
    {
        ITeam Team { get; }
    }
}
