/*
 * Only loads the view's XAML through InitializeComponent and adds no behaviour of its own.
 */
using System.Windows.Controls;

namespace Elronex.AlphaControl.Presentation.Views
{
    /// <summary>
    /// Interaction logic for UserInfoDetailsView.xaml
    /// </summary>
    public partial class UserInfoDetailsView : UserControl
    {
        public UserInfoDetailsView()
        {
            InitializeComponent();
        }
    }
}
