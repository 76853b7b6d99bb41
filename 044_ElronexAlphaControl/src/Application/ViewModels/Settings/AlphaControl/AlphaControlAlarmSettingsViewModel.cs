/*
 * Exposes, for binding through ViewModel, an alarm settings base view model fixed to the Alarm
 * type. A new instance is created for each import. Unlike the Altair variant, it does not reload
 * data in its constructor.
 */
using System.ComponentModel.Composition;
using Elronex.AlphaService.Database;

namespace Elronex.AlphaControl.Application.ViewModels.Settings.AlphaControl
{
    [PartCreationPolicy(CreationPolicy.NonShared)]
    [Export]
    public class AlphaControlAlarmSettingsViewModel
    {
        #region Fields

        private readonly AlphaControlAlarmSettingsBaseViewModel _viewModel;

        #endregion

        #region Constructor

        public AlphaControlAlarmSettingsViewModel()
        {
            // The wrapped view model is created here and never replaced.
            _viewModel = new AlphaControlAlarmSettingsBaseViewModel(AlarmSettingAlarmType.Alarm);
        }

        #endregion

        #region Presentation Properties

        public AlphaControlAlarmSettingsBaseViewModel ViewModel
        {
            get { return _viewModel; }
        }

        #endregion
    }
}
