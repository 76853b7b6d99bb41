namespace Elronex.AlphaControl.Presentation.Views.Dialogs
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for M1DatalogDownloadDialogView.xaml.
    /// </summary>
    public partial class M1DatalogDownloadDialogView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="M1DatalogDownloadDialogView"/> class.
        /// </summary>
        public M1DatalogDownloadDialogView()
        {
            // Builds the visual tree from XAML. Named elements are null until this call has run.
            InitializeComponent();
        }
    }
}
