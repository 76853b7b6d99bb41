/*
 * User control code-behind whose constructor only loads the content declared in its XAML.
 */
using System.Windows.Controls;

namespace Elronex.AlphaControl.Presentation.Views.TagWriter.M1
{
    public partial class M1ConfigDetailsView : UserControl
    {
        public M1ConfigDetailsView()
        {
            InitializeComponent();
        }
    }
}
