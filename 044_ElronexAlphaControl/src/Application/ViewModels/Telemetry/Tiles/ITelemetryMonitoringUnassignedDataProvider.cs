namespace Elronex.AlphaControl.Application.ViewModels.Telemetry.Tiles
{
    /// <summary>
    /// Data provider of the tile that shows the persons without a team.
    /// </summary>
    public interface ITelemetryMonitoringUnassignedDataProvider : ITelemetryMonitoringIcmDataProvider
    {
    }
}
