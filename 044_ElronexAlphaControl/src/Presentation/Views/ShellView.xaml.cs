/*
 * Code-behind for the shell view; a left click on the culture image opens that image's context
 * menu.
 */
using System.Windows.Controls;
using System.Windows.Input;

namespace Elronex.AlphaControl.Presentation.Views
{
    /// <summary>
    /// Interaction logic for ShellView.xaml
    /// </summary>
    public partial class ShellView : UserControl
    {
        public ShellView()
        {
            InitializeComponent();
        }

        private void SelectedCulture_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (e.ChangedButton == MouseButton.Left)
            {
                // The sender must be an Image carrying a ContextMenu; targeting the image places
                // the menu at it.
                Image image = sender as Image;
                ContextMenu contextMenu = image.ContextMenu;
                contextMenu.PlacementTarget = image;
                contextMenu.IsOpen = true;
            }
        }
    }
}
