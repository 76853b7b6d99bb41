using System.Windows.Controls;

namespace Elronex.AlphaControl.Presentation.Views.TagWriter.G1Tag.SpecialTags
{
    /// <summary>
    /// The reset and training tags of the special tags view model, one button each that writes it.
    /// </summary>
    public partial class SpecialTagsView : UserControl
    {
        public SpecialTagsView()
        {
            InitializeComponent();
        }
    }
}
