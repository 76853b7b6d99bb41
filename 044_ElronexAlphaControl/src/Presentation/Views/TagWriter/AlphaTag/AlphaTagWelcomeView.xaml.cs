/*
 * Code-behind of the AlphaTag welcome view; it only loads its XAML.
 */
using System.Windows.Controls;

namespace Elronex.AlphaControl.Presentation.Views.TagWriter.AlphaTag
{
    public partial class AlphaTagWelcomeView : UserControl
    {
        public AlphaTagWelcomeView()
        {
            InitializeComponent();
        }
    }
}
