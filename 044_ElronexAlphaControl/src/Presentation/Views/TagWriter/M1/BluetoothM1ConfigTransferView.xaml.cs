/*
 * Code-behind for a UserControl built from XAML whose button handler opens the clicked button's
 * context menu.
 */
using System.Windows;
using System.Windows.Controls;

namespace Elronex.AlphaControl.Presentation.Views.TagWriter.M1
{
    public partial class BluetoothM1ConfigTransferView : UserControl
    {
        public BluetoothM1ConfigTransferView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Opens the clicked button's own context menu on a left click; the handler assumes the
        /// sender is a Button with a ContextMenu.
        /// </summary>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            (sender as Button).ContextMenu.IsOpen = true;
        }
    }
}
