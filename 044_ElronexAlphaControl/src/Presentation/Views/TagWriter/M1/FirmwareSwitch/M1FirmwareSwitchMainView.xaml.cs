/*
 * Code-behind of the M1 firmware switch main view; it only loads its XAML.
 */
using System.Windows.Controls;

namespace Elronex.AlphaControl.Presentation.Views.TagWriter.M1.FirmwareSwitch
{
    public partial class M1FirmwareSwitchMainView : UserControl
    {
        public M1FirmwareSwitchMainView()
        {
            InitializeComponent();
        }
    }
}
