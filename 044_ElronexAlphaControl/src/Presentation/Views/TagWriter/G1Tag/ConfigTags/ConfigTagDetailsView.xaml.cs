/*
 * Code-behind for a WPF control where expanding an expander wired to this handler collapses the
 * one that was expanded before it.
 */
using System.Windows;
using System.Windows.Controls;

namespace Elronex.AlphaControl.Presentation.Views.TagWriter.G1Tag.ConfigTags
{
    /// <summary>
    /// Interaction logic for ConfigTagDetailsView.xaml
    /// </summary>
    public partial class ConfigTagDetailsView : UserControl
    {
        /// <summary>
        /// The last expander passed to Expander_Expanded. It stays null until the first expansion.
        /// </summary>
        private Expander _openExpander;

        public ConfigTagDetailsView()
        {
            InitializeComponent();
        }

        private void Expander_Expanded(object sender, RoutedEventArgs e)
        {

            if (_openExpander != null && _openExpander != sender)
            {
                _openExpander.IsExpanded = false;
            }
            // A sender that is not an Expander is stored as null.
            _openExpander = sender as Expander;

        }
    }
}
