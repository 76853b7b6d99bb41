/*
 * Code-behind of the M1 copy tag finished view; it only loads its XAML.
 */
using System.Windows.Controls;

namespace Elronex.AlphaControl.Presentation.Views.TagWriter.M1.CopyTag
{
    public partial class CopyTagFinishedView : UserControl
    {
        public CopyTagFinishedView()
        {
            InitializeComponent();
        }
    }
}
