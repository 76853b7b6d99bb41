namespace Elronex.AlphaControl.Presentation.Views.Dialogs
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for UpdateAppView.xaml.
    /// </summary>
    public partial class UpdateAppView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="UpdateAppView"/> class.
        /// </summary>
        public UpdateAppView()
        {
            // Loads the XAML. Named elements are available only after this call.
            InitializeComponent();
        }
    }
}
