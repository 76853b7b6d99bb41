/*
 * Code-behind for a WPF control in which expanding any expander routed to this handler closes the
 * previously expanded one.
 */
using System.Windows;
using System.Windows.Controls;

namespace Elronex.AlphaControl.Presentation.Views.TagWriter.G1Tag.SpecialTags
{
    /// <summary>
    ///     Interaction logic for G1SpecialTagsDetailsView.xaml
    /// </summary>
    public partial class G1SpecialTagsDetailsView : UserControl
    {
        /// <summary>
        /// Tracks the expander expanded most recently. It is null before the first Expanded event.
        /// </summary>
        private Expander _openExpander;

        public G1SpecialTagsDetailsView()
        {
            InitializeComponent();
        }

        private void Expander_Expanded(object sender, RoutedEventArgs e)
        {
            // Re-expanding the same expander leaves it open instead of collapsing it.
            if (_openExpander != null && _openExpander != sender)
            {
                _openExpander.IsExpanded = false;
            }

            _openExpander = sender as Expander;
        }
    }
}
