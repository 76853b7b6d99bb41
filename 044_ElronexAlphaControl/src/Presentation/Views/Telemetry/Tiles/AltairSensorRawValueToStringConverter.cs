/*
 * Shows a sensor's raw reading as display text by passing its sensor type and raw value to the
 * ITelemetryAltairGasData service. A missing entry, value or type gives null.
 */
using Elronex.AlphaControl.Application.ViewModels.Telemetry.Tiles;
using Elronex.AlphaControl.Domain.AlphaService;
using Elronex.Library;

namespace Elronex.AlphaControl.Presentation.Views.Telemetry.Tiles
{
  /// <summary>
  /// converter that converts an iec sensor value on raw level to a displayable string
  /// </summary>
  public class AltairSensorRawValueToStringConverter : AltairSensorConverterBase
  {
    #region fields

    private ITelemetryAltairGasData altairGasData;

    #endregion

    #region properties

    private ITelemetryAltairGasData AltairGasData
    {
      get
      {
        // The service is resolved from the ServiceLocator on first access, not at construction,
        // and the same instance is reused afterwards.
        return altairGasData ?? (altairGasData = ServiceLocator.Instance.Resolve<ITelemetryAltairGasData>());
      }
    }

    #endregion

    #region methods

        protected override object GetSensorValue(AltairSensorValues sensorValues, string parameter)
        {
            if (sensorValues == null)
            {
                return null;
            }

            // GetValueForDisplay needs both the value and the type, so either one being null ends
            // with null instead of text.
            int? sensorValue = sensorValues.SensorValue;
            if (sensorValue == null)
            {
                return null;
            }

            int? sensorType = sensorValues.SensorType;
            if (sensorType == null)
            {
                return null;
            }

            // take the raw sensor value and convert it for display
            return AltairGasData.GetValueForDisplay((int)sensorType, (int)sensorValue);
        }

    #endregion
  }
}
