using System.Windows;
using System.Windows.Controls;
using System.Windows.Interactivity;

namespace Elronex.AlphaControl.Presentation.Views.TagWriter.Bluetooth
{
    /// <summary>
    /// Interaction logic for BluetoothG1ConnectionView.xaml
    /// </summary>
    public partial class BluetoothG1ConnectionView : UserControl
    {
        /// <summary>
        /// ctor.
        /// </summary>
        public BluetoothG1ConnectionView()
        {
            // Loads the XAML-defined content; the view holds no logic beyond what the markup
            // declares here.
            InitializeComponent();
        }
    }
}
