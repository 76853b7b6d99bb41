/*
 * Code-behind of the AlphaTag repeater view; it only loads its XAML.
 */
using System.Windows.Controls;

namespace Elronex.AlphaControl.Presentation.Views.TagWriter.AlphaTag
{
    public partial class AlphaTagRepeaterView : UserControl
    {
        public AlphaTagRepeaterView()
        {
            InitializeComponent();
        }
    }
}
