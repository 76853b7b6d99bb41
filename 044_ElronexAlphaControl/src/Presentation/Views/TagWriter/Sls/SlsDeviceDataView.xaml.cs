/*
 * Code-behind of the Sls device data view; it only loads its XAML.
 */
using System.Windows.Controls;

namespace Elronex.AlphaControl.Presentation.Views.TagWriter.Sls
{
    public partial class SlsDeviceDataView : UserControl
    {
        public SlsDeviceDataView()
        {
            InitializeComponent();
        }
    }
}
