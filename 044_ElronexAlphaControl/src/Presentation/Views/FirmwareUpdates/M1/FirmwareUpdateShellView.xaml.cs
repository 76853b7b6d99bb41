/*
 * Code-behind of the M1 firmware update shell; it only loads its XAML.
 */
using System.Windows.Controls;

namespace Elronex.AlphaControl.Presentation.Views.FirmwareUpdates.M1
{
    public partial class FirmwareUpdateShellView : UserControl
    {
        public FirmwareUpdateShellView()
        {
            InitializeComponent();
        }
    }
}
