/*
 * Power states with explicit values, Unknown being zero.
 */
namespace Elronex.AlphaControl.Application.ViewModels.Telemetry.Tiles
{
    public enum PowerState
    {
        Unknown = 0,
        Lost = 1,
        PowerPlug = 2,
        Battery = 3,
        BatteryLow = 4
    }
}
