/*
 * Code-behind for a WPF user control whose constructor only loads its XAML-defined content.
 */
using System.Windows.Controls;

namespace Elronex.AlphaControl.Presentation.Views.TagWriter.G1Tag.CopyTag
{
    /// <summary>
    /// Interaction logic for CopyTagHomeView.xaml
    /// </summary>
    public partial class CopyTagHomeView : UserControl
    {
        public CopyTagHomeView()
        {
            this.InitializeComponent();
        }
    }
}
