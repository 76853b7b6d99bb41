namespace Elronex.AlphaControl.Presentation.Views.Dialogs
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for G1DatalogSelectCylinderSizeDialogView.xaml.
    /// </summary>
    public partial class G1DatalogSelectCylinderSizeDialogView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="G1DatalogSelectCylinderSizeDialogView"/> class.
        /// </summary>
        public G1DatalogSelectCylinderSizeDialogView()
        {
            // Loads the XAML for this view. Named elements and bindings exist only after this call
            // returns.
            InitializeComponent();
        }
    }
}
