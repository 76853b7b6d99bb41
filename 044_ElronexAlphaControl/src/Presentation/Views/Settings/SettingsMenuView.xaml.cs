/*
 * Code-behind for the settings menu view; the constructor only loads the markup and no other logic
 * lives here.
 */
using System.Windows.Controls;

namespace Elronex.AlphaControl.Presentation.Views.Settings
{
    /// <summary>
    /// Interaction logic for SettingsMenuView.xaml
    /// </summary>
    public partial class SettingsMenuView
    {
        #region Constructors (1) 

        public SettingsMenuView()
        {
            InitializeComponent();
        }

        #endregion Constructors 

    }
}
