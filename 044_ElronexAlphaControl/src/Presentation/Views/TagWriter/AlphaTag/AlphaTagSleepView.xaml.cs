/*
 * Code-behind of the AlphaTag sleep view; it only loads its XAML.
 */
using System.Windows.Controls;

namespace Elronex.AlphaControl.Presentation.Views.TagWriter.AlphaTag
{
    public partial class AlphaTagSleepView : UserControl
    {
        public AlphaTagSleepView()
        {
            InitializeComponent();
        }
    }
}
