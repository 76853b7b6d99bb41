using System.Windows.Controls;

namespace Elronex.Theme.Controls
{
    /// <summary>
    /// An on/off switch (IsChecked).
    /// </summary>
    public class ToggleSwitch : CheckBox
    {
    }
}
