/*
 * Code-behind of the AlphaLink device data view; it only loads its XAML.
 */
using System.Windows.Controls;

namespace Elronex.AlphaControl.Presentation.Views.TagWriter.AlphaLink
{
    public partial class AlphaLinkDeviceDataView : UserControl
    {
        public AlphaLinkDeviceDataView()
        {
            InitializeComponent();
        }
    }
}
