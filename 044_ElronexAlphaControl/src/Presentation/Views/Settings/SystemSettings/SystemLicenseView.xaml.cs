/*
 * Code-behind for the system license view; the constructor loads the markup and the class holds no
 * further logic.
 */
namespace Elronex.AlphaControl.Presentation.Views.Settings.SystemSettings
{
    /// <summary>
    /// Interaction logic for SystemLicenseView.xaml
    /// </summary>
    public partial class SystemLicenseView
    {
        #region Constructors (1) 

        public SystemLicenseView()
        {
            InitializeComponent();
        }

        #endregion Constructors 
    }
}
