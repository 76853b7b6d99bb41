/*
 * Code-behind of the AlphaTag companion view; it only loads its XAML.
 */
using System.Windows.Controls;

namespace Elronex.AlphaControl.Presentation.Views.TagWriter.AlphaTag
{
    public partial class AlphaTagCompanionView : UserControl
    {
        public AlphaTagCompanionView()
        {
            InitializeComponent();
        }
    }
}
