/*
 * Code-behind for a user control whose constructor loads its XAML markup.
 */
using System.Windows.Controls;

namespace Elronex.AlphaControl.Presentation.Views.TagWriter.AlphaTag
{
    public partial class AlphaTagTeamNameView : UserControl
    {
        public AlphaTagTeamNameView() => this.InitializeComponent();
    }
}
