using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Elronex.AlphaControl.Application.ViewModels.Telemetry.Tiles;

namespace Elronex.AlphaControl.Presentation.Views.Telemetry.Tiles
{
  public partial class RadioLinkStatesToVisibilityConverter
  {
    /// <summary>
    /// Visible when the states hold the state named by the parameter (any state without a
    /// parameter), else collapsed.
    /// </summary>
    public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
      var states = value as IEnumerable<RadioLinkState>;
      if (states == null)
      {
        return Visibility.Collapsed;
      }

      bool hasState = parameter == null
        ? states.Any(state => state != RadioLinkState.None)
        : states.Contains(parameter is RadioLinkState ? (RadioLinkState)parameter : (RadioLinkState)Enum.Parse(typeof(RadioLinkState), parameter.ToString()));
      return hasState ? Visibility.Visible : Visibility.Collapsed;
    }
  }
}
