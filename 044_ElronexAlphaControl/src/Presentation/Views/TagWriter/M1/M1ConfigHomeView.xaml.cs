/*
 * User control code-behind whose constructor only loads the content declared in its XAML.
 */
using System.Windows.Controls;

namespace Elronex.AlphaControl.Presentation.Views.TagWriter.M1
{
    public partial class M1ConfigHomeView : UserControl
    {
        public M1ConfigHomeView()
        {
            InitializeComponent();
        }
    }
}
