namespace Elronex.AlphaControl.Presentation.Views.Dialogs
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for HubConfirmAcceptComputerNameDialogView.xaml.
    /// </summary>
    public partial class HubConfigAcceptComputerNameDialogView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="HubConfigAcceptComputerNameDialogView" /> class.
        /// </summary>
        public HubConfigAcceptComputerNameDialogView()
        {
            // Loads the XAML for this view. Any constructor code that touches named elements must
            // come after this call.
            InitializeComponent();
        }
    }
}
