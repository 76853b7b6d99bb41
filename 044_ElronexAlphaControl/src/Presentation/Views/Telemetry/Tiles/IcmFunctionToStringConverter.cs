using System;
using System.Windows.Data;
using Elronex.AlphaControl.Properties;
using Elronex.AlphaService.Telemetry.Messages;
using Elronex.Theme;

namespace Elronex.AlphaControl.Presentation.Views.Telemetry.Tiles
{
  /// <summary>
  /// Maps known ICM functions to localized labels; None shows nothing.
  /// </summary>
  public class IcmFunctionToStringConverter: IValueConverter
  {
    #region methods

    public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
      try
      {
        var function = (TelemetryStateIcmFunction)value;
        if (function == TelemetryStateIcmFunction.None)
          return null;
        if (function == TelemetryStateIcmFunction.BeeperPager)
          return Resources.AlphaTagBeeperPager;
        if (function == TelemetryStateIcmFunction.CompanionName)
          return Resources.AlphaTagCompanionName;
        if (function == TelemetryStateIcmFunction.Repeater)
          return Resources.AlphaTagRepeater;
        // Unknown functions, and values that fail the cast, are returned unchanged.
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
