/*
 * Numbered from 1, so no member has the value zero.
 */
namespace Elronex.AlphaControl.Application.ViewModels.Telemetry.Tiles
{
    public enum AltairDeviceState
    {
        ConfigurationMissing = 1,
        WarmUpMode = 2,
        Measuring = 3,
        Calibrating = 4,
        Lost = 5
    }
}
