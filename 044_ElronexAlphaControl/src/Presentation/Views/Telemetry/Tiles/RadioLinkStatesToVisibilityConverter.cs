/*
 * ConvertBack for this visibility converter throws NotImplementedException, so bindings that use
 * it only convert from source to target.
 */
using System;
using System.Windows;
using Elronex.AlphaControl.Application.ViewModels.Telemetry.Tiles;
using System.Windows.Data;

namespace Elronex.AlphaControl.Presentation.Views.Telemetry.Tiles
{
  public partial class RadioLinkStatesToVisibilityConverter: IValueConverter
  {
    public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
      throw new NotImplementedException();
    }
  }
}
