namespace Elronex.AlphaControl.Presentation.Views.Dialogs
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for G1DatalogDownloadDialogView.xaml.
    /// </summary>
    public partial class G1DatalogDownloadDialogView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="G1DatalogDownloadDialogView"/> class.
        /// </summary>
        public G1DatalogDownloadDialogView()
        {
            // Loads the XAML for this view. Named elements exist only after this call returns.
            InitializeComponent();
        }
    }
}
