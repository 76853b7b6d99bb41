/*
 * Code-behind for a user control whose constructor only loads its XAML, so the markup defines
 * everything it shows.
 */
using System.Windows.Controls;

namespace Elronex.AlphaControl.Presentation.Views.TagWriter.M1.PersonnelTags
{
    /// <summary>
    /// Interaction logic for PersonnelTagHomeView.xaml
    /// </summary>
    public partial class PersonnelTagHomeView : UserControl
    {
        public PersonnelTagHomeView()
        {
            InitializeComponent();
        }
    }
}
