using System.Windows.Controls;

namespace Elronex.AlphaControl.Presentation.Views.TagWriter.Bluetooth
{
    /// <summary>
    /// Interaction logic for G1ConnectToDeviceView.xaml
    /// </summary>
    public partial class G1ConnectToDeviceView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="G1ConnectToDeviceView"/> class.
        /// </summary>
        public G1ConnectToDeviceView()
        {
            // Loads the XAML-defined content; the view holds no logic beyond what the markup
            // declares here.
            InitializeComponent();
        }
    }
}
