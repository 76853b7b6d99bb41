using System.Windows;
using System.Windows.Controls;
using System.Windows.Interactivity;

namespace Elronex.AlphaControl.Presentation.Views.TagWriter.Bluetooth
{
    /// <summary>
    /// Interaction logic for BluetoothG1ConfigView.xaml
    /// </summary>
    public partial class BluetoothG1ConfigView : UserControl
    {
        /// <summary>
        /// ctor.
        /// </summary>
        public BluetoothG1ConfigView()
        {
            // Loads the XAML-defined content; the view holds no logic beyond what the markup
            // declares.
            InitializeComponent();
        }
    }
}
