/*
 * Code-behind for a user control whose constructor only loads its XAML, so the markup defines its
 * content.
 */
using System.Windows.Controls;

namespace Elronex.AlphaControl.Presentation.Views.TagWriter.M1.ResetTeamTag
{
    /// <summary>
    /// Interaction logic for ResetTeamTagView.xaml
    /// </summary>
    public partial class ResetTeamTagView : UserControl
    {
        public ResetTeamTagView()
        {
            InitializeComponent();
        }
    }
}
