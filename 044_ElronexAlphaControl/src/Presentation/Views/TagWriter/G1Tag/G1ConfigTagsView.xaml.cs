using System.Windows.Controls;

namespace Elronex.AlphaControl.Presentation.Views.TagWriter.G1Tag
{
    /// <summary>
    /// The G1 configuration page (tag writer tab and Bluetooth configuration screen): shows its current step.
    /// </summary>
    public partial class G1ConfigTagsView : UserControl
    {
        public G1ConfigTagsView()
        {
            InitializeComponent();
        }
    }
}
