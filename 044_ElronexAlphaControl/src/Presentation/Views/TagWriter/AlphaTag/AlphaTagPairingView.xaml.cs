/*
 * Code-behind of the AlphaTag pairing view; it only loads its XAML.
 */
using System.Windows.Controls;

namespace Elronex.AlphaControl.Presentation.Views.TagWriter.AlphaTag
{
    public partial class AlphaTagPairingView : UserControl
    {
        public AlphaTagPairingView()
        {
            InitializeComponent();
        }
    }
}
