using Elronex.Ftdi;

namespace Elronex.Device.AlphaBase
{
    /// <summary>
    /// A delegate that is called when a new device is discovered or
    /// a known device is removed from the system.
    /// </summary>
    /// <param name="deviceState">The state of the device.</param>
    /// <param name="device">Provides information about the device.</param>
    public delegate void DeviceStateChanged(DiscoveryState deviceState, FTDI.FT_DEVICE_INFO_NODE device);
}
