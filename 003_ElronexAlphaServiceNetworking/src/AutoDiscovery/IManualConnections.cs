namespace Elronex.AlphaService.Networking.AutoDiscovery
{
    /// <summary>
    /// Connects to the peers named in the settings.
    /// </summary>
    public interface IManualConnections : IAutoDiscovery
    {
    }
}
