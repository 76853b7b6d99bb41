namespace Elronex.AlphaControl.Presentation.Views.Dialogs
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for SelectBlockableDeviceView.xaml.
    /// </summary>
    public partial class SelectBlockableDeviceView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SelectBlockableDeviceView"/> class.
        /// </summary>
        public SelectBlockableDeviceView()
        {
            // Builds the visual tree from XAML. Named elements are available only after this call.
            this.InitializeComponent();
        }
    }
}
