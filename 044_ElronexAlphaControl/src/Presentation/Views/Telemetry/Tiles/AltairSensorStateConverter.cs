using Elronex.AlphaControl.Application.ViewModels.Telemetry.Tiles;

namespace Elronex.AlphaControl.Presentation.Views.Telemetry.Tiles
{
    /// <summary>
    /// converter that converts an iec sensor value
    /// to its alarm state
    /// </summary>
    public class AltairSensorStateConverter : AltairSensorConverterBase
  {
        /// <summary>
        /// Falls back to Undefined, both when no sensor matched and when the state itself is null.
        /// </summary>
        protected override object GetSensorValue(AltairSensorValues sensorValues, string parameter)
        {
          return sensorValues?.SensorState ?? SensorAlarmState.Undefined;
        }
    }
}
