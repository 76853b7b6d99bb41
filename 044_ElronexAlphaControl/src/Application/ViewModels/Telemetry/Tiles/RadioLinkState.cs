/*
 * Radio link states with values grouped by tens: manual pressure calculation from 10, links from
 * 20, battery and temperature from 30, and PassAlarm at 100.
 */
namespace Elronex.AlphaControl.Application.ViewModels.Telemetry.Tiles
{
    public enum RadioLinkState
    {
        /// <summary>
        /// The zero default.
        /// </summary>
        None = 0,

        ManualPressureCalculationStopped = 10,
        ManualPressureCalculationPaused = 11,
        ManualPressureCalculationRunning = 12,

        RadioLinkActive = 20,
        RadioLinkRepeated = 21,
        RadioLinkLost = 22,
        BatteryLow = 30,
        TemperatureHigh = 31,

        PassAlarm = 100
    }
}
