/*
 * Defines an attached int property, MaxLength, for ComboBox elements. When it is set, its value is
 * copied to the MaxLength of the combo box's inner TextBox named PART_EditableTextBox once the
 * combo box has loaded. Elements that are not ComboBoxes are ignored.
 */
using System.Windows;
using System.Windows.Controls;
using Elronex.Theme.Extensions;

namespace Elronex.AlphaControl.Presentation.Behaviors
{
  public class EditableComboBox
  {
    public static readonly DependencyProperty MaxLengthProperty =
        DependencyProperty.RegisterAttached("MaxLength", typeof(int), typeof(EditableComboBox), new UIPropertyMetadata(OnMaxLengthChanged));

    public static int GetMaxLength(DependencyObject obj)
    {
      return (int)obj.GetValue(MaxLengthProperty);
    }

    public static void SetMaxLength(DependencyObject obj, int value)
    {
      obj.SetValue(MaxLengthProperty, value);
    }

    private static void OnMaxLengthChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
    {
      var comboBox = obj as ComboBox;
      if (comboBox == null)
      {
        return;
      }

      // The inner text box is looked up in the Loaded handler, after the visual tree is built. The
      // handler captures args, so it writes the value from this change. If no matching TextBox is
      // found, nothing is set.
      comboBox.Loaded += (s, e) =>
      {
        // find inner edit box
        var textBoxPart = comboBox.FindChild<TextBox>(ctrl => ctrl.Name.Equals("PART_EditableTextBox"));
        if (textBoxPart == null)
        {
          return;
        }

        // set value into it
        textBoxPart.SetValue(TextBox.MaxLengthProperty, args.NewValue);
      };
    }
  }
}
