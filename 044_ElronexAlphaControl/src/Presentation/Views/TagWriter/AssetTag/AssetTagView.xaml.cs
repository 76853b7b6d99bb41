/*
 * Code-behind for a view whose content and bindings come from its XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace Elronex.AlphaControl.Presentation.Views.TagWriter.AssetTag
{
    /// <summary>
    /// Interaction logic for AssetTagView.xaml
    /// </summary>
    public partial class AssetTagView : UserControl
    {
        public AssetTagView()
        {
            // Builds the XAML-defined content for this control.
            InitializeComponent();
        }
    }
}
