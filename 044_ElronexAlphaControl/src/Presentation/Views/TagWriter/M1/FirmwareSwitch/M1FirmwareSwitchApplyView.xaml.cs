/*
 * Code-behind for a user control that loads its XAML and then passes the NextInfo element and the
 * step-four update text resource to BoldTextHandler.
 */
using Elronex.AlphaControl.Properties;
using Elronex.AlphaControl.TechnicalServices;
using System.Windows.Controls;

namespace Elronex.AlphaControl.Presentation.Views.TagWriter.M1.FirmwareSwitch
{
    public partial class M1FirmwareSwitchApplyView : UserControl
    {
        public M1FirmwareSwitchApplyView()
        {
            this.InitializeComponent();
            // This must follow InitializeComponent, which assigns the NextInfo field.
            BoldTextHandler.HandleBold(NextInfo, Elronex.AlphaControl.Properties.Resources.M1FirmwareSwitchStep4UpdateInfo);
        }
    }
}
