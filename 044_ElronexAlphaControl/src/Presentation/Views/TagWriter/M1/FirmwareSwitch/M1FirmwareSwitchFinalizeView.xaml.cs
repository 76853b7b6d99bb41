/*
 * Code-behind for a user control whose constructor only loads its XAML content, so all layout and
 * bindings come from the markup.
 */
using System.Windows.Controls;

namespace Elronex.AlphaControl.Presentation.Views.TagWriter.M1.FirmwareSwitch
{
    /// <summary>
    /// Interaction logic for M1FirmwareSwitchFinalizeView.xaml
    /// </summary>
    public partial class M1FirmwareSwitchFinalizeView : UserControl
    {
        public M1FirmwareSwitchFinalizeView()
        {
            InitializeComponent();
        }
    }
}
