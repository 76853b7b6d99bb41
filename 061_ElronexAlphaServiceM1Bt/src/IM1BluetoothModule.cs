/*
 * Bluetooth device contract extended with a forced refresh and an availability flag.
 */
namespace Elronex.AlphaService.M1.Bt
{
    interface IM1BluetoothModule : IBluetoothDevice
    {
        void ForceRefresh();
        bool IsAvailable { get; }
    }
}
