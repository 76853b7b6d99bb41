using System.Windows;

namespace Elronex.Theme.Themes.Windows
{
    /// <summary>
    /// Shows the licence agreement of the application's EulaVM (from the "Locator" resource);
    /// ShowDialog returns true only when it was accepted.
    /// </summary>
    public partial class EulaWindow : Window
    {
        public EulaWindow()
        {
            InitializeComponent();
        }

        private void OnAccept(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
        }

        private void OnDecline(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
        }
    }
}
