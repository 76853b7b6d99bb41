/*
 * Code-behind for a UserControl built from XAML that opens a button's context menu on click.
 */
using System.Windows;
using System.Windows.Controls;

namespace Elronex.AlphaControl.Presentation.Views.TagWriter.Sls
{
    public partial class SlsView : UserControl
    {
        public SlsView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Shows the sender's context menu on a left click; the sender must be a Button with a
        /// ContextMenu.
        /// </summary>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            (sender as Button).ContextMenu.IsOpen = true;
        }
    }
}
