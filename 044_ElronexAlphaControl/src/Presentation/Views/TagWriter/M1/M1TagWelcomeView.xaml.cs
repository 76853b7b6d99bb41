/*
 * Code-behind of the M1 tag welcome view; it only loads its XAML.
 */
using System.Windows.Controls;

namespace Elronex.AlphaControl.Presentation.Views.TagWriter.M1
{
    public partial class M1TagWelcomeView : UserControl
    {
        public M1TagWelcomeView()
        {
            InitializeComponent();
        }
    }
}
