/*
 * Code-behind for a UserControl whose content and bindings are defined entirely in its XAML.
 */
using System.Windows.Controls;

namespace Elronex.AlphaControl.Presentation.Views.TagWriter.M1
{
    public partial class BluetoothM1ConnectionView : UserControl
    {
        public BluetoothM1ConnectionView()
        {
            InitializeComponent();
        }
    }
}
