/*
 * Picks a margin for a part of a sensor tile from the sensor count and a position keyword in the
 * parameter. Each keyword has one margin for exactly six sensors and one for any other count. An
 * unknown keyword or a value that is not an int gives UnsetValue.
 */
using System;
using System.Windows;
using System.Windows.Data;

namespace Elronex.AlphaControl.Presentation.Views.Telemetry.Tiles
{
  public class SensorCountToMarginConverter : IValueConverter
  {
    public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
      int? sensorValue = value as int?;

      if (!sensorValue.HasValue) {
        return DependencyProperty.UnsetValue;
      }

      if ((string)parameter == "PieControl")
      {
        // PieControl moves up by 2 with six sensors and by 1 otherwise.
        return (sensorValue == 6 ? new Thickness() { Left = 0, Top = -2, Right = 0, Bottom = 00 } : new Thickness() { Left = 0, Top = -1, Right = 0, Bottom = 0 });
      }   
      else if ((string)parameter == "TopLeft")
      {
        // The top cells get Bottom -5 with six sensors and 10 otherwise; the bottom cells below
        // mirror this on Top.
        return (sensorValue == 6 ? new Thickness() { Left = 0, Top = 0, Right = 2, Bottom = -5 } : new Thickness() { Left = 0, Top = 00, Right = 2, Bottom = 10 });
      }
      else if ((string)parameter == "TopRight")
      {
        return (sensorValue == 6 ? new Thickness() { Left = 0, Top = 00, Right = 0, Bottom = -5 } : new Thickness() { Left = 0, Top = 0, Right = 0, Bottom = 10 });
      }      
      else if ((string)parameter == "BottomLeft")
      {
        return (sensorValue == 6 ? new Thickness() { Left = 0, Top = -5, Right = 2, Bottom = 0 } : new Thickness() { Left = 0, Top = 10, Right = 2, Bottom = 0 });
      }
      else if ((string)parameter == "BottomRight")
      {
        return (sensorValue == 6 ? new Thickness() { Left = 0, Top = -5, Right = 0, Bottom = 0 } : new Thickness() { Left = 0, Top = 10, Right = 0, Bottom = 0 });
      }
      else if ((string)parameter == "TypeTopLeft")
      {
        // The Type and Con positions differ between the two cases only in Top, by 12 each: 0 or 12
        // for Type, 8 or 20 for Con. Example: four sensors with "ConTopLeft" give Left 5, Top 20,
        // Right 2, Bottom 2.
        return (sensorValue == 6 ? new Thickness() { Left = 2, Top = 0, Right = 2, Bottom = 2 }  : new Thickness() { Left = 2, Top = 12, Right = 2, Bottom = 2 });
      }
      else if ((string)parameter == "ConTopLeft")
      {
        return (sensorValue == 6 ? new Thickness() { Left = 5, Top = 8, Right = 2, Bottom = 2 }: new Thickness() { Left = 5, Top = 20, Right = 2, Bottom = 2 });
      }
      else if ((string)parameter == "TypeTopRight")
      {
        return (sensorValue == 6 ? new Thickness() { Left = 2, Top = 0, Right = 2, Bottom = 2 }: new Thickness() { Left = 2, Top = 12, Right = 2, Bottom = 2 });
      }
      else if ((string)parameter == "ConTopRight")
      {
        return (sensorValue == 6 ? new Thickness() { Left = 2, Top = 8, Right = 5, Bottom = 2 } : new Thickness() { Left = 2, Top = 20, Right = 5, Bottom = 2 });
      }
      return DependencyProperty.UnsetValue;
    }

    public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
      // ConvertBack only negates a bool and gives UnsetValue for anything else; it does not map a
      // margin back to a count.
      if (value is bool) {
        return !(bool)value;
      }
      return DependencyProperty.UnsetValue;
    }
  }

}
