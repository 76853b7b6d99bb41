using System.Windows.Controls;

namespace Elronex.AlphaControl.Presentation.Views.TagWriter.G1Tag
{
    /// <summary>
    ///     Interaction logic for G1TagView.xaml
    /// </summary>
    public partial class G1TagView : UserControl
    {
        public G1TagView()
        {
            // Loads the XAML. The sub-view shown in the center comes from the bound
            // G1SubViewModel.
            InitializeComponent();
        }
    }
}
