/*
 * Chooses the content template for a tile from its set of radio-link states. The checks run in a
 * fixed priority, so a state hides all later ones: link lost, high temperature, low battery,
 * repeated link, active link, then the manual pressure calculation states.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using Elronex.AlphaControl.Application.ViewModels.Telemetry.Tiles;
using System.Linq;

namespace Elronex.AlphaControl.Presentation.Views.Telemetry.Tiles
{
  public class RadioLinkStatesContentTemplateSelector: DataTemplateSelector
  {
    public DataTemplate RadioLinkActiveTemplate { get; set; }

    public DataTemplate RadioLinkLostTemplate { get; set; }

    public DataTemplate RadioLinkRepeatedTemplate { get; set; }

    public DataTemplate ManualPressureCalculationRunningTemplate { get; set; }

    public DataTemplate ManualPressureCalculationPausedTemplate { get; set; }

    public DataTemplate TemperatureHighTemplate { get; set; }

    public DataTemplate BatteryLowTemplate { get; set; }

    public override DataTemplate SelectTemplate(object item, DependencyObject container)
    {
      var states = item as IEnumerable<RadioLinkState>;

      if (states == null)
      {
        return base.SelectTemplate(item, container);
      }

      try
      {
        // Example: a set holding RadioLinkActive and BatteryLow gets BatteryLowTemplate, since the
        // battery check comes first. A template property left unset returns null.
        if (states.Contains(RadioLinkState.RadioLinkLost))
        {
          return RadioLinkLostTemplate;
        }
        if (states.Contains(RadioLinkState.TemperatureHigh))
        {
          return TemperatureHighTemplate;
        }
        if (states.Contains(RadioLinkState.BatteryLow))
        {
          return BatteryLowTemplate;
        }
        if (states.Contains(RadioLinkState.RadioLinkRepeated))
        {
          return RadioLinkRepeatedTemplate;
        }
        if (states.Contains(RadioLinkState.RadioLinkActive))
        {
          return RadioLinkActiveTemplate;
        }
        // A stopped calculation gets an empty new DataTemplate, and so does a set matching none of
        // the checks. A non-sequence item, or an exception while enumerating, falls back to the
        // base selector.
        if (states.Contains(RadioLinkState.ManualPressureCalculationStopped))
        {
          return new DataTemplate();
        }
        if (states.Contains(RadioLinkState.ManualPressureCalculationPaused))
        {
          return ManualPressureCalculationPausedTemplate;
        }
        if (states.Contains(RadioLinkState.ManualPressureCalculationRunning))
        {
          return ManualPressureCalculationRunningTemplate;
        }

        return new DataTemplate();
      }
      catch
      { }

      return base.SelectTemplate(item, container);
    }
  }
}
