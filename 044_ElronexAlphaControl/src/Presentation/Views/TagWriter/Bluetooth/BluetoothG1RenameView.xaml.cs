using System.Windows;
using System.Windows.Controls;
using System.Windows.Interactivity;

namespace Elronex.AlphaControl.Presentation.Views.TagWriter.Bluetooth
{
    /// <summary>
    /// Interaction logic for BluetoothG1RenameView.xaml
    /// </summary>
    public partial class BluetoothG1RenameView : UserControl
    {
        /// <summary>
        /// ctor.
        /// </summary>
        public BluetoothG1RenameView()
        {
            // Loads the XAML-defined content; the view holds no logic beyond what the markup
            // declares.
            InitializeComponent();
        }
    }
}
