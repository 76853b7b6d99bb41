/*
 * Code-behind for a user control whose constructor only loads its XAML content, so all layout and
 * behavior come from the markup.
 */
using System.Windows.Controls;

namespace Elronex.AlphaControl.Presentation.Views.TagWriter.M1.PreferredBaseStationTag
{
    /// <summary>
    /// Interaction logic for PreferredBaseStationTagView.xaml
    /// </summary>
    public partial class PreferredBaseStationTagView : UserControl
    {
        public PreferredBaseStationTagView()
        {
            InitializeComponent();
        }
    }
}
