/*
 * Colors a tile from its radio-link states. PassAlarm gives AlarmBrush, a lost link, high
 * temperature or low battery gives WarningBrush, and anything else gives DefaultBrush.
 */
using System;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;
using Elronex.AlphaControl.Application.ViewModels.Telemetry.Tiles;
using System.Linq;
using System.Collections.Generic;

namespace Elronex.AlphaControl.Presentation.Views.Telemetry.Tiles
{
  public class RadioLinkStatesToBrushConverter : IValueConverter
  {
    #region properties

    public Brush WarningBrush { get; set; }

    public Brush AlarmBrush { get; set; }

    public Brush DefaultBrush { get; set; }

    #endregion

    #region methods

    public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
      var states = value as IEnumerable<RadioLinkState>;

      if (states == null)
      {
        // UnsetValue makes the binding use its fallback value instead of a brush.
        return DependencyProperty.UnsetValue;
      }

      try
      {
        // PassAlarm is checked first, so it wins over every warning state in the same set. A brush
        // property left unset yields null here; only DefaultBrush falls back to UnsetValue.
        if (states.Contains(RadioLinkState.PassAlarm))
        {
          return AlarmBrush;
        } else
        if (states.Contains(RadioLinkState.RadioLinkLost))
        {
          return WarningBrush;
        } else
        if (states.Contains(RadioLinkState.TemperatureHigh))
        {
          return WarningBrush;
        } else
        if (states.Contains(RadioLinkState.BatteryLow))
        {
          return WarningBrush;
        }
        else
        {
          return DefaultBrush ?? DependencyProperty.UnsetValue;
        }
      }
      catch
      { }

      return DefaultBrush ?? DependencyProperty.UnsetValue;
    }

    public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
      throw new NotImplementedException();
    }

    #endregion
  }
}
