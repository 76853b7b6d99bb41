/*
 * Code-behind for a UserControl whose layout and bindings live entirely in XAML.
 */
using System.Windows.Controls;

namespace Elronex.AlphaControl.Presentation.Views.TagWriter.M1
{
    public partial class M1CpsTagView : UserControl
    {
        public M1CpsTagView()
        {
            InitializeComponent();
        }
    }
}
