/*
 * Code-behind of the AlphaLink settings view; it only loads its XAML.
 */
using System.Windows.Controls;

namespace Elronex.AlphaControl.Presentation.Views.TagWriter.AlphaLink
{
    public partial class AlphaLinkSettingsView : UserControl
    {
        public AlphaLinkSettingsView()
        {
            InitializeComponent();
        }
    }
}
