/*
 * Code-behind of the M1 personnel tag edit view; it only loads its XAML.
 */
using System.Windows.Controls;

namespace Elronex.AlphaControl.Presentation.Views.TagWriter.M1.PersonnelTags
{
    public partial class PersonnelTagEditView : UserControl
    {
        public PersonnelTagEditView()
        {
            InitializeComponent();
        }
    }
}
