/*
 * Code-behind for a user control whose constructor just loads its XAML markup.
 */
using System.Windows.Controls;

namespace Elronex.AlphaControl.Presentation.Views.TagWriter.AlphaTag
{
    public partial class AlphaTagFirefighterNameView : UserControl
    {
        public AlphaTagFirefighterNameView() => this.InitializeComponent();
    }
}
