/*
 * Holds two settings enums: the Light or Dark theme, and the telemetry timer direction, Down or
 * Up.
 */
namespace Elronex.AlphaControl.Domain.Settings
{
    public enum Theme
    {
        Light,
        Dark
    }

    public enum TelemetryTimerDirection
    {
        Down,
        Up,
    }
}
