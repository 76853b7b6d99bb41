/*
 * Rename page that joins the shared Bluetooth read and write flow to the device-name view model
 * resolved from the service locator. It adds only a finalizer, which logs and runs the base
 * cleanup with disposing set to false.
 */
using System.ComponentModel.Composition;

using Elronex.Library;

using Elronex.AlphaControl.Application.ViewModels.TagWriter.G1Tag;
using Elronex.AlphaControl.Application.ViewModels.TagWriter.G1Tag.ConfigTags;

namespace Elronex.AlphaControl.Application.ViewModels.TagWriter.Bluetooth
{
    public class BluetoothG1RenameViewModel : BluetoothG1ConfigBaseViewModel 
    {
        #region Constructors

        [ImportingConstructor]
        public BluetoothG1RenameViewModel(IServiceLocator _serviceLocator,
                                          IBluetoothHelperFactory bluetoothHelperFactory)
            : base(_serviceLocator, _serviceLocator.Resolve<IG1BluetoothNameViewModel>(), bluetoothHelperFactory)
        {
        }

        ~BluetoothG1RenameViewModel()
        {
            Logger.Trace("Finishing ViewModel \"{0}\"", GetType().FullName);
            Dispose(false, ref _disposed);
        }
        #endregion Constructors
    }
}
