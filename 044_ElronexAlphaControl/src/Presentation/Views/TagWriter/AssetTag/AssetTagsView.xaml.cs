using System.Windows.Controls;

namespace Elronex.AlphaControl.Presentation.Views.TagWriter.AssetTag
{
    /// <summary>
    /// Interaction logic for AssetTagsView.xaml
    /// </summary>
    public partial class AssetTagsView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AssetTagsView"/> class.
        /// </summary>
        public AssetTagsView()
        {
            // Loads the XAML-defined content; the view holds no logic beyond the markup.
            InitializeComponent();
        }
    }
}
