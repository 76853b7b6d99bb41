/*
 * Code-behind of the M1 configuration main view; it only loads its XAML.
 */
using System.Windows.Controls;

namespace Elronex.AlphaControl.Presentation.Views.TagWriter.M1
{
    public partial class M1ConfigMainView : UserControl
    {
        public M1ConfigMainView()
        {
            InitializeComponent();
        }
    }
}
