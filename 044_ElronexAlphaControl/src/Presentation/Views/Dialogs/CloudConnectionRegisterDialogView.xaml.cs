/*
 * Code-behind of the cloud connection register dialog; its constructor only loads the XAML layout
 * through InitializeComponent.
 */
namespace Elronex.AlphaControl.Presentation.Views.Dialogs
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for CloudConnectionRegisterDialogView.xaml.
    /// </summary>
    public partial class CloudConnectionRegisterDialogView : UserControl
    {
        public CloudConnectionRegisterDialogView()
        {
            InitializeComponent();
        }
    }
}
