/*
 * Ways the service's GroupedBy can group items: none, by state, or by pressure.
 */
namespace Elronex.A2.Core.Telemetry
{
    public enum TelemetryGrouping
    {
        None,
        State,
        Pressure,
    }
}
