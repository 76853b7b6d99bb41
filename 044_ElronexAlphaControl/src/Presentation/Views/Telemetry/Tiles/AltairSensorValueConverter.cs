using Elronex.AlphaControl.Application.ViewModels.Telemetry.Tiles;
using Elronex.Library;

namespace Elronex.AlphaControl.Presentation.Views.Telemetry.Tiles
{
  /// <summary>
  /// converter that converts an iec sensor value
  /// to its sensor value
  /// </summary>
  public class AltairSensorValueConverter : AltairSensorConverterBase
  {
        /// <summary>
        /// Yields null when no sensor matched the parameter.
        /// </summary>
        protected override object GetSensorValue(AltairSensorValues sensorValues, string parameter)
        {
            return sensorValues?.SensorValue;
        }
    }  
}
