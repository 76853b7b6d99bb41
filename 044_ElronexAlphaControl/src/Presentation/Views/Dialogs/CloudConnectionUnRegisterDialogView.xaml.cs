/*
 * Code-behind of the cloud connection unregister dialog; its constructor only loads the XAML
 * layout through InitializeComponent.
 */
namespace Elronex.AlphaControl.Presentation.Views.Dialogs
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for CloudConnectionUnRegisterDialogView.xaml.
    /// </summary>
    public partial class CloudConnectionUnRegisterDialogView : UserControl
    {
        public CloudConnectionUnRegisterDialogView()
        {
            InitializeComponent();
        }
    }
}
