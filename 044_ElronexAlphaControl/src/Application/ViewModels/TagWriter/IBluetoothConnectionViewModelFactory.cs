/*
 * Builds a Bluetooth owner view model from a helper factory.
 */
namespace Elronex.AlphaControl.Application.ViewModels.TagWriter
{
    public interface IBluetoothConnectionViewModelFactory
    {
        IBluetoothOwner GetViewModel(IBluetoothHelperFactory bluetoothHelperFactory);
    }
}
