namespace Elronex.AlphaControl.Presentation.Views.Dialogs
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for FirmwareProgressDialogView.xaml.
    /// </summary>
    public partial class FirmwareProgressDialogView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="FirmwareProgressDialogView"/> class.
        /// </summary>
        public FirmwareProgressDialogView()
        {
            // Builds the visual tree from XAML. Named elements are null until this call has run.
            this.InitializeComponent();
        }
    }
}
