/*
 * Code-behind for a WPF user control whose constructor only loads its XAML-defined content.
 */
using System.Windows.Controls;

namespace Elronex.AlphaControl.Presentation.Views.TagWriter.G1Tag.CopyTag
{
    /// <summary>
    /// Interaction logic for CopyTagWriteView.xaml
    /// </summary>
    public partial class CopyTagWriteView : UserControl
    {
        public CopyTagWriteView()
        {
            this.InitializeComponent();
        }
    }
}
