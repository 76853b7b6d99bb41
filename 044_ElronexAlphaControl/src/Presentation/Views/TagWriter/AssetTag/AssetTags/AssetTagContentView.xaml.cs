/*
 * Code-behind for an asset tag content view; its layout comes entirely from the matching XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace Elronex.AlphaControl.Presentation.Views.TagWriter.AssetTag.AssetTags
{
    /// <summary>
    /// Interaction logic for AssetTagContentView.xaml
    /// </summary>
    public partial class AssetTagContentView : UserControl
    {
        public AssetTagContentView()
        {
            // Loads the XAML markup into this instance.
            InitializeComponent();
        }
    }
}
