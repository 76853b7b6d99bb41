/*
 * Code-behind for a WPF user control whose constructor only loads its XAML content, adding no
 * logic.
 */
using System.Windows.Controls;

namespace Elronex.AlphaControl.Presentation.Views.TagWriter.G1Tag.PersonnelTags
{
    /// <summary>
    ///     Interaction logic for PersonnelTagHomeView.xaml
    /// </summary>
    public partial class PersonnelTagHomeView : UserControl
    {
        public PersonnelTagHomeView()
        {
            InitializeComponent();
        }
    }
}
