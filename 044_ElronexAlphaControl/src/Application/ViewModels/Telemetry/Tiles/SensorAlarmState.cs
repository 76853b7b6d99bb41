/*
 * Sensor alarm levels. Undefined is placed last, so None is zero.
 */
namespace Elronex.AlphaControl.Application.ViewModels.Telemetry.Tiles
{
    public enum SensorAlarmState
    {
        None,
        Warning,
        Alarm,
        Undefined
    }
}
