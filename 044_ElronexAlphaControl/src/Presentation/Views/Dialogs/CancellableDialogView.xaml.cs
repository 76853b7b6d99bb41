using System.Windows.Controls;

namespace Elronex.AlphaControl.Presentation.Views.Dialogs
{
    /// <summary>
    /// Interaction logic for CancellableDialogView.xaml
    /// </summary>
    public partial class CancellableDialogView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CancellableDialogView"/> class.
        /// </summary>
        public CancellableDialogView()
        {
            // Loads the XAML-defined content; the view holds no logic beyond what the markup
            // declares.
            InitializeComponent();
        }
    }
}
