/*
 * Code-behind for this system settings view; the constructor only loads the markup and there is no
 * other logic.
 */
namespace Elronex.AlphaControl.Presentation.Views.Settings.SystemSettings
{
    /// <summary>
    /// Interaction logic for SystemTeamviewerView.xaml
    /// </summary>
    public partial class SystemTeamviewerView
    {
        #region Constructors (1) 

        public SystemTeamviewerView()
        {
            InitializeComponent();
        }

        #endregion Constructors 
    }
}
