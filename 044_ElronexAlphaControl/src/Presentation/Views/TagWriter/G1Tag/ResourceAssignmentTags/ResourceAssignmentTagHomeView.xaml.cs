/*
 * Code-behind for a WPF user control whose constructor only loads its XAML content; the class
 * holds no state.
 */
using System.Windows.Controls;

namespace Elronex.AlphaControl.Presentation.Views.TagWriter.G1Tag.ResourceAssignmentTags
{
    /// <summary>
    ///     Interaction logic for ResourceAssignmentTagHomeView.xaml
    /// </summary>
    public partial class ResourceAssignmentTagHomeView : UserControl
    {
        public ResourceAssignmentTagHomeView()
        {
            InitializeComponent();
        }
    }
}
