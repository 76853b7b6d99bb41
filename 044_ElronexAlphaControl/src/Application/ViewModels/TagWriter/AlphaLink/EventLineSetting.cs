/*
 * Pairs a label text with a brush for drawing an event line.
 */
using System.Windows.Media;

namespace Elronex.AlphaControl.Application.ViewModels.TagWriter.AlphaLink {
  public class EventLineSetting {
    public EventLineSetting() {
      LabelText = null;
      Color = null;
    }

    public EventLineSetting(string labelText, Brush color) {
      LabelText = labelText;
      Color = color;
      // Freezing makes the brush unmodifiable and usable from other threads; a null brush is
      // skipped.
      Color?.Freeze();
    }

    public string LabelText { get; set; }

    public Brush Color { get; set; }
  }
}
