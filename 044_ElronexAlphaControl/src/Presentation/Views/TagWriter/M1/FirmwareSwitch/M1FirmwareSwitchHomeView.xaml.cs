/*
 * Code-behind for a user control that loads its XAML and then gives BoldTextHandler the step-one
 * details element together with its matching resource text.
 */
using System.Windows.Controls;
using Elronex.AlphaControl.Properties;
using Elronex.AlphaControl.TechnicalServices;

namespace Elronex.AlphaControl.Presentation.Views.TagWriter.M1.FirmwareSwitch
{
    public partial class M1FirmwareSwitchHomeView : UserControl
    {
        public M1FirmwareSwitchHomeView()
        {
            this.InitializeComponent();
            // This runs after InitializeComponent because the named element is null until the
            // markup has loaded.
            BoldTextHandler.HandleBold(M1FirmwareSwitchStep1Details, Elronex.AlphaControl.Properties.Resources.M1FirmwareSwitchStep1Details);
        }
    }
}
