using System.Windows.Controls;

namespace Elronex.AlphaControl.Presentation.Views.FirmwareUpdates
{
    /// <summary>
    /// The G1 firmware update screen: shows its current step (updater or version list).
    /// </summary>
    public partial class FirmwareUpdateShellView : UserControl
    {
        public FirmwareUpdateShellView()
        {
            InitializeComponent();
        }
    }
}
