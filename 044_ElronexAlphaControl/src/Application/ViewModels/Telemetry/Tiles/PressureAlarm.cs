/*
 * Pressure alarm levels valued 0 to 2: None, Warning, Alarm.
 */
namespace Elronex.AlphaControl.Application.ViewModels.Telemetry.Tiles
{
    public enum PressureAlarm
    {
        None,
        Warning,
        Alarm
    }
}
