/*
 * Wraps an alarm settings base view model fixed to the Altair5 type and exposes it through
 * ViewModel. A new instance is created for each import. The constructor builds the wrapped view
 * model and then calls ReloadDataCollection on it.
 */
using System.ComponentModel.Composition;
using Elronex.AlphaService.Database;

namespace Elronex.AlphaControl.Application.ViewModels.Settings.AlphaControl
{
    [PartCreationPolicy(CreationPolicy.NonShared)]
    [Export]
    public class AlphaControlAltairSettingsViewModel
    {

        #region Fields

        private readonly AlphaControlAlarmSettingsBaseViewModel _viewModel;

        #endregion

        #region Constructor

        public AlphaControlAltairSettingsViewModel()
        {
            _viewModel = new AlphaControlAlarmSettingsBaseViewModel(AlarmSettingAlarmType.Altair5);

            // Calls ReloadDataCollection once at construction, after the type is fixed, so the
            // load uses the Altair5 type.
            _viewModel.ReloadDataCollection();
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
