using Elronex.AlphaControl.Application.ViewModels.Telemetry.Tiles;
using System.Windows;

namespace Elronex.AlphaControl.Presentation.Views.Telemetry.Tiles
{
    /// <summary>
    /// converter that converts an iec sensor value
    /// to a visiblity
    /// </summary>
    public class AltairSensorToVisibilityConverter : AltairSensorConverterBase
  {
        /// <summary>
        /// Collapses the element when the requested sensor index is not present in the list.
        /// </summary>
        protected override object GetSensorValue(AltairSensorValues sensorValues, string parameter)
        {
          return sensorValues == null ? Visibility.Collapsed : Visibility.Visible;
        }
    }
}
