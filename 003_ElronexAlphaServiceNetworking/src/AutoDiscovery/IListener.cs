namespace Elronex.AlphaService.Networking.AutoDiscovery
{
    /// <summary>
    /// Accepts incoming TCP peer links.
    /// </summary>
    public interface IListener : IAutoDiscovery
    {
    }
}
