/*
 * Code-behind of the M1 tally tag view; it only loads its XAML.
 */
using System.Windows.Controls;

namespace Elronex.AlphaControl.Presentation.Views.TagWriter.M1.TallyTag
{
    public partial class TallyTagView : UserControl
    {
        public TallyTagView()
        {
            InitializeComponent();
        }
    }
}
