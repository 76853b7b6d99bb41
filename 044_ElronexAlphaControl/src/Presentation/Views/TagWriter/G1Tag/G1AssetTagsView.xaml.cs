/*
 * Code-behind for the asset tags tab view; the constructor only loads the XAML-defined content and
 * adds no logic.
 */
using System.Windows;
using System.Windows.Controls;
using Elronex.AlphaControl.Application.ViewModels.TagWriter.G1Tag;

namespace Elronex.AlphaControl.Presentation.Views.TagWriter.G1Tag
{
    public partial class G1AssetTagsView : UserControl
    {
        public G1AssetTagsView()
        {
            this.InitializeComponent();
        }
    }
}
