using System.Windows;
using System.Windows.Controls;

namespace Elronex.Theme.Controls
{
    /// <summary>
    /// The content a <see cref="DropDownCommandButton"/> drops down; it can take the focus once shown.
    /// </summary>
    public class Submenu : ContentControl
    {
        static Submenu()
        {
            FocusableProperty.OverrideMetadata(typeof(Submenu), new FrameworkPropertyMetadata(true));
        }
    }
}
