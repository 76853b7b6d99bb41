/*
 * Code-behind for a user control that loads its XAML markup.
 */
using System.Windows.Controls;

namespace Elronex.AlphaControl.Presentation.Views.TagWriter.AlphaTag
{
    public partial class AlphaTagView : UserControl
    {
        public AlphaTagView() => this.InitializeComponent();
    }
}
