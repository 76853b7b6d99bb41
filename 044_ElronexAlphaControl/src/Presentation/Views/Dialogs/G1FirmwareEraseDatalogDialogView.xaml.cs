namespace Elronex.AlphaControl.Presentation.Views.Dialogs
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for G1FirmwareEraseDatalogDialogView.xaml.
    /// </summary>
    public partial class G1FirmwareEraseDatalogDialogView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="G1FirmwareEraseDatalogDialogView"/> class.
        /// </summary>
        public G1FirmwareEraseDatalogDialogView()
        {
            // Builds the visual tree from XAML. Anything that touches named elements must come
            // after this call.
            InitializeComponent();
        }
    }
}
