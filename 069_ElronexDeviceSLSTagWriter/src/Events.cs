/*
 * Handler signature for discovery notifications, giving the kind of change and the
 * DiscoveredTagWriter it concerns.
 */
namespace Elronex.Device.SLS.TagWriter
{
    public delegate void DeviceStateChanged(DiscoveryState deviceState, DiscoveredTagWriter device);
}
