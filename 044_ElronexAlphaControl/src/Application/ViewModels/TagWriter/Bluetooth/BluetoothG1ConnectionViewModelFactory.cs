/*
 * Builds a BluetoothG1ConnectionViewModel, resolving the principal and event aggregator from the
 * global locator on each call and passing the helper factory through.
 */
using Elronex.AlphaControl.Domain;
using Elronex.Library;

namespace Elronex.AlphaControl.Application.ViewModels.TagWriter.Bluetooth
{
    public class BluetoothG1ConnectionViewModelFactory : IBluetoothConnectionViewModelFactory
    {
        public IBluetoothOwner GetViewModel(IBluetoothHelperFactory bluetoothHelperFactory)
        {
            return new BluetoothG1ConnectionViewModel(ServiceLocator.Instance.Resolve<IAppPrincipal>(), ServiceLocator.Instance.Resolve<Caliburn.Micro.IEventAggregator>(), bluetoothHelperFactory);
        }
    }
}
