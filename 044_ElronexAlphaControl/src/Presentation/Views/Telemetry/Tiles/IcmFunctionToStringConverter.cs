/*
 * Turns an ICM function value into a localized label. NORMAL gives null, BEEPER, COMPANION and
 * REPEATER give resource strings, and any other function is returned unchanged.
 */
using System;
using System.Windows.Data;
using Elronex.AlphaControl.Properties;
using Elronex.AlphaService.Telemetry.Messages;
using Elronex.Theme;

namespace Elronex.AlphaControl.Presentation.Views.Telemetry.Tiles
{
  public class IcmFunctionToStringConverter: IValueConverter
  {
    #region methods

    public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
      try
      {
        // Unboxing throws for null or for a value of another type; the catch then returns the
        // input unchanged.
        var function = (TelemetryStateIcmFunction)value;
        if (function == TelemetryStateIcmFunction.NORMAL)
          return null;
        if (function == TelemetryStateIcmFunction.BEEPER)
          return Resources.AlphaTagBeeperPager;
        if (function == TelemetryStateIcmFunction.COMPANION)
          return Resources.AlphaTagCompanionName;
        if (function == TelemetryStateIcmFunction.REPEATER)
          return Resources.AlphaTagRepeater;
        return value;
      }
      catch { }
      return value;
    }

    public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
      throw new NotImplementedException();
    }

    #endregion
  }
}
