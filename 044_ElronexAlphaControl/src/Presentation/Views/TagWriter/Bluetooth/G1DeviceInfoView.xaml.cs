using System.Windows.Controls;

namespace Elronex.AlphaControl.Presentation.Views.TagWriter.Bluetooth
{
    /// <summary>
    /// Interaction logic for G1DeviceInfoView.xaml
    /// </summary>
    public partial class G1DeviceInfoView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="G1DeviceInfoView"/> class.
        /// </summary>
        public G1DeviceInfoView()
        {
            // Loads the XAML-defined content; the view holds no logic beyond what the markup
            // declares.
            InitializeComponent();
        }
    }
}
