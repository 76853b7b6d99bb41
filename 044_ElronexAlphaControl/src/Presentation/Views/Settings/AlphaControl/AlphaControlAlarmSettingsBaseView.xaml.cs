/*
 * Code-behind for the alarm settings base view, whose only work is loading the markup in the
 * constructor.
 */
namespace Elronex.AlphaControl.Presentation.Views.Settings.AlphaControl
{
    /// <summary>
    /// Interaction logic for AlphaControlAlarmSettingsBaseView.xaml
    /// </summary>
    public partial class AlphaControlAlarmSettingsBaseView
    {
        #region Constructors (1) 

        public AlphaControlAlarmSettingsBaseView()
        {
            InitializeComponent();
        }

        #endregion Constructors 
    }
}
