/*
 * Battery levels from Full to Empty, with Unknown first and therefore zero.
 */
namespace Elronex.AlphaControl.Application.ViewModels.Telemetry
{
    public enum BatteryState
    {
        Unknown,
        Full,
        High,
        Low,
        Empty
    }
}
