/*
 * Code-behind for a user control whose constructor only loads the XAML, so everything it shows is
 * declared in the markup.
 */
using System.Windows.Controls;

namespace Elronex.AlphaControl.Presentation.Views.TagWriter.M1.FirmwareSwitch
{
    /// <summary>
    /// Interaction logic for M1FirmwareSwitchSelectSourceView.xaml
    /// </summary>
    public partial class M1FirmwareSwitchSelectSourceView : UserControl
    {
        public M1FirmwareSwitchSelectSourceView()
        {
            InitializeComponent();
        }
    }
}
