namespace Elronex.AlphaControl.Presentation.Views.Dialogs
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for HubConfigAcceptUnregisterDialogView.xaml.
    /// </summary>
    public partial class HubConfigAcceptUnregisterDialogView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="HubConfigAcceptUnregisterDialogView"/> class.
        /// </summary>
        public HubConfigAcceptUnregisterDialogView()
        {
            // Loads the XAML for this view. Named elements and bindings do not exist until this
            // call returns.
            InitializeComponent();
        }
    }
}
