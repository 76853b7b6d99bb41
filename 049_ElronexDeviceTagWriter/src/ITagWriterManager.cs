/*
 * Defines the callback raised when device discovery changes, and its states, where Arrived is the
 * same value as New.
 */
using Elronex.Device.Ftdi;
using Elronex.Ftdi;

namespace Elronex.Device.TagWriter
{
    public delegate void DeviceStateChanged(DiscoveryState deviceState, FTDI.FT_DEVICE_INFO_NODE device);

    public enum DiscoveryState { New, Removed, Arrived = New }
}
