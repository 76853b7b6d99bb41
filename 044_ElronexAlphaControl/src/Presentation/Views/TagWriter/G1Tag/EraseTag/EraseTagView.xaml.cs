/*
 * Code-behind for a WPF user control whose constructor only loads its XAML-defined content.
 */
using System.Windows.Controls;

namespace Elronex.AlphaControl.Presentation.Views.TagWriter.G1Tag.EraseTag
{
    /// <summary>
    /// Interaction logic for EraseTagView.xaml
    /// </summary>
    public partial class EraseTagView : UserControl
    {
        public EraseTagView()
        {
            this.InitializeComponent();
        }
    }
}
