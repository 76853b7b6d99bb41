/*
 * Declares lookups keyed by an integer gas type that turn a raw integer sensor reading into a
 * number or into display strings, and a parameterless Update.
 */
namespace Elronex.AlphaControl.Domain.AlphaService
{
    using System;

    using Elronex.AlphaService.Telemetry.Devices.Peripherals;

    public interface ITelemetryAltairGasData
    {
        IAltairSensorGasData GasDataByType(int gasType);

        double CalculateValue(int gasType, int rawSensorValue);

        /// <summary>
        /// Every formatting call may leave the format provider out, and it then defaults to null.
        /// </summary>
        string GetValueForDisplay(int gasType, int rawSensorValue, IFormatProvider formatProvider = null);

        string LongFormat(int gasType, int rawSensorValue, IFormatProvider formatProvider = null);

        string ShortFormat(int gasType, int rawSensorValue, IFormatProvider formatProvider = null);

        void Update();
    }
}
