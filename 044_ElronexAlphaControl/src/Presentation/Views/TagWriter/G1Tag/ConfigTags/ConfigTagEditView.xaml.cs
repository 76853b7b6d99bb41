/*
 * Collapses the previously opened expander whenever another one handled here expands, keeping one
 * section open at a time.
 */
using System.Windows;
using System.Windows.Controls;
#pragma warning disable 1591

namespace Elronex.AlphaControl.Presentation.Views.TagWriter.G1Tag.ConfigTags
{
    /// <summary>
    /// Interaction logic for ConfigTagEditView.xaml
    /// </summary>
    public partial class ConfigTagEditView : UserControl
    {
        /// <summary>
        /// Last expander that raised Expanded; null until the first expansion.
        /// </summary>
        private Expander _openExpander;

        public ConfigTagEditView()
        {
            InitializeComponent();
        }

        private void Expander_Expanded(object sender, RoutedEventArgs e)
        {
            // The sender check stops an expander from collapsing itself.
            if (_openExpander != null && _openExpander != sender)
            {
                _openExpander.IsExpanded = false;
            }
            _openExpander = sender as Expander;
        }

    }
}
