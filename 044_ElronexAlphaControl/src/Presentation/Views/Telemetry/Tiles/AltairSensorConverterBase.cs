/*
 * Base for converters that take a list of sensor values and pick one entry using index candidates
 * in the converter parameter. The chosen entry, or null if none fits, goes to a subclass's
 * GetSensorValue.
 */
using System;
using System.Collections.Generic;
using Elronex.AlphaControl.Application.ViewModels.Telemetry.Tiles;
using System.Windows.Data;
using System.Linq;

namespace Elronex.AlphaControl.Presentation.Views.Telemetry.Tiles
{
  public abstract class AltairSensorConverterBase : IValueConverter
  {
        protected abstract object GetSensorValue(AltairSensorValues sensorValues, string parameter);
    
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
      IList<AltairSensorValues> sensorValues = value as IList<AltairSensorValues>;
      if (sensorValues == null)
      {
        return null;
      }

      string param = (string)parameter;
      if (string.IsNullOrWhiteSpace(param))
      {
        return null;
      }

      // A "!" anywhere in the parameter means only an index naming the list's last entry is
      // accepted; GetSensorValue still receives the unchanged parameter, "!" included.
      bool last = param.Contains("!");
      param = param.Replace("!", string.Empty);

      int sensorIndex;
      // Indices are split on ';' or ','; int.Parse throws for a non-numeric part and nothing here
      // catches it. Example: "3;1" with 2 entries picks 1; "!1,2" with 3 entries picks 2, and with
      // 2 entries picks 1.
      IEnumerable<int> pIndex = param.Split(new []{";", ","}, StringSplitOptions.RemoveEmptyEntries).Select(int.Parse);

      if (last)
      {
        sensorIndex = pIndex.Any(i => i == sensorValues.Count - 1) ? pIndex.FirstOrDefault(i => i == sensorValues.Count - 1) : -1;
      }
      else
      {
        sensorIndex = pIndex.Any(i => i < sensorValues.Count) ? pIndex.FirstOrDefault(i => i < sensorValues.Count) : -1;
      }
            
      // A negative candidate such as -1 passes the choice above but fails this check, so
      // GetSensorValue gets null.
      if ((sensorIndex >= 0) && (sensorIndex < sensorValues.Count))
      {          
        return GetSensorValue(sensorValues[sensorIndex], (string)parameter);
      }

      return GetSensorValue(null, (string)parameter);
    }

    public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
      throw new NotImplementedException();
    }
  }
}
