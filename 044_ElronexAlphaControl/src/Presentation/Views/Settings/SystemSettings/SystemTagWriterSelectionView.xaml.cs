/*
 * Code-behind for the tag writer selection settings view; it only loads its XAML content.
 */
using System.Windows.Controls;

namespace Elronex.AlphaControl.Presentation.Views.Settings.SystemSettings
{
    public partial class SystemTagWriterSelectionView : UserControl
    {
        public SystemTagWriterSelectionView()
        {
            this.InitializeComponent();
        }
    }
}
