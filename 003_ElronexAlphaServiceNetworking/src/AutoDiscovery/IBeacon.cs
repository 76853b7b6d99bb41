namespace Elronex.AlphaService.Networking.AutoDiscovery
{
    /// <summary>
    /// Finds peers by the UDP multicast beacon and connects to them.
    /// </summary>
    public interface IBeacon : IAutoDiscovery
    {
    }
}
