/*
 * Turns a sensor count into a line thickness. With "ShowIfFourItems" the line is 0 for six sensors
 * and 1 otherwise; any other parameter does the reverse.
 */
using System;
using System.Windows;
using System.Windows.Data;

namespace Elronex.AlphaControl.Presentation.Views.Telemetry.Tiles
{
  public class SensorCountToLineThicknessConverter : IValueConverter
  {
    public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
      int? sensorValue = value as int?;

      if (!sensorValue.HasValue) {
        return DependencyProperty.UnsetValue;
      }

      if ((string)parameter == "ShowIfFourItems")
      {
        return ToThickness(sensorValue == 6 ? 0 : 1, targetType);
      }
      else
      {
        return ToThickness(sensorValue == 6 ? 1 : 0, targetType);
      }
    }

    private static object ToThickness(double thickness, Type targetType)
    {
      // Gives a uniform Thickness when the target type is Thickness and a plain double otherwise.
      // Example: count 4 with "ShowIfFourItems" and target Thickness gives Thickness(1).
      return targetType == typeof(Thickness) ? (object)new Thickness(thickness) : thickness;
    }

    public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
      if (value is bool) {
        return !(bool)value;
      }
      return DependencyProperty.UnsetValue;
    }
  }
}
