/*
 * Exposes, through ViewModel, a list settings base view model fixed to the Keywords type. It is
 * internal, and a new instance is created for each import. The constructor builds the wrapped view
 * model and calls ReloadDataCollection on it once.
 */
using System.ComponentModel.Composition;

namespace Elronex.AlphaControl.Application.ViewModels.Settings.AlphaControl
{
    [PartCreationPolicy(CreationPolicy.NonShared)]
    [Export]
    internal class AlphaControlKeywordSettingsViewModel
    {
        #region Fields

        private readonly AlphaControlListSettingsBaseViewModel _viewModel;

        #endregion

        #region Constructor

        public AlphaControlKeywordSettingsViewModel()
        {
            _viewModel = new AlphaControlListSettingsBaseViewModel(ListSettingType.Keywords);

            // Reloads after the list type is set, so the load uses the Keywords type.
            _viewModel.ReloadDataCollection();
        }

        #endregion

        #region Presentation Properties

        public AlphaControlListSettingsBaseViewModel ViewModel
        {
            get { return _viewModel; }
        }

        #endregion
    }
}
