/*
 * Holds a labelled, coloured series of time values and a visibility flag; the parameterless form
 * starts hidden with no points.
 */
using System.Collections.Generic;
using System.Windows.Media;

using Elronex.AlphaControl.Domain.Models;

namespace Elronex.AlphaControl.Application.ViewModels.TagWriter.AlphaLink {
  public class EventLineData : EventLineSetting {
    public EventLineData() {
      IsVisible = false;
      DataPoints = null;
    }

    /// <summary>
    /// Supplying points through this form makes the line visible at once.
    /// </summary>
    public EventLineData(string labelText, Brush color, IEnumerable<TimeValue> dataPoints) : base(labelText, color) {
      DataPoints = dataPoints;
      IsVisible = true;
    }

    public bool IsVisible { get; set; }

    public IEnumerable<TimeValue> DataPoints { get; set; }
  }
}
