/*
 * Configuration page that joins the shared Bluetooth read and write flow to the config view model
 * resolved from the service locator. Its commands pass Add, Reset, Save and Edit to that view
 * model only while its matching Can flag is true. The finalizer logs and then runs the base
 * cleanup with disposing set to false.
 */
using System.ComponentModel.Composition;

using Elronex.Library;

using Elronex.AlphaControl.Application.ViewModels.TagWriter.G1Tag;
using Elronex.AlphaControl.Application.ViewModels.TagWriter.G1Tag.ConfigTags;

namespace Elronex.AlphaControl.Application.ViewModels.TagWriter.Bluetooth
{
    public class BluetoothG1ConfigViewModel : BluetoothG1ConfigBaseViewModel
    {
        #region Constructors

        /// <summary>
        /// The config view model is resolved here and passed to the base class, which activates it
        /// along with this page.
        /// </summary>
        [ImportingConstructor]
        public BluetoothG1ConfigViewModel(IServiceLocator _serviceLocator, IBluetoothHelperFactory bluetoothHelperFactory)
            : base(_serviceLocator, _serviceLocator.Resolve<IG1ConfigViewModel>(), bluetoothHelperFactory)
        {
        }

        ~BluetoothG1ConfigViewModel()
        {
            Logger.Trace("Finishing ViewModel \"{0}\"", GetType().FullName);
            Dispose(false, ref _disposed);
        }

        #endregion Constructors

        #region Configuration Commands

        public void Add()
        {
            // Each command checks its Can flag first, so one that is not allowed does nothing.
            if (ConfigViewModel.CanAdd)
                ConfigViewModel.Add();
        }

        public void Reset()
        {
            if (ConfigViewModel.CanReset)
                ConfigViewModel.Reset();
        }

        public void Save()
        {
            if (ConfigViewModel.CanSave)
                ConfigViewModel.Save();
        }

        public void Edit()
        {
            if (ConfigViewModel.CanEdit)
                ConfigViewModel.Edit();
        }

        #endregion Configuration Commands
    }
}
