/*
 * Code-behind for the single asset tag view; construction only loads its XAML content.
 */
using System.Windows;
using System.Windows.Controls;

namespace Elronex.AlphaControl.Presentation.Views.TagWriter.G1Tag.AssetTags
{
    public partial class AssetTagView : UserControl
    {
        public AssetTagView()
        {
            this.InitializeComponent();
        }
    }
}
