using System.Windows.Controls;

namespace Elronex.Theme.Controls.Selectors
{
    /// <summary>
    /// Picks one value out of a list (ItemsSource, SelectedItem/SelectedIndex, SelectionChanged).
    /// </summary>
    public class PickerBox : ComboBox
    {
    }
}
