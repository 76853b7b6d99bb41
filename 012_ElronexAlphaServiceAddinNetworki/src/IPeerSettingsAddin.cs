namespace Elronex.AlphaService.Addin.Networking
{
    /// <summary>
    /// interface to access the config for AlphaService.exe -> peer-to-peer datalayer 
    /// </summary>
    public interface IPeerSettingsAddin : AlphaService.Networking.Peer.IPeerSettings
    {

        /// <summary>
        /// Gets or sets a value indicating whether this instance is active.
        /// </summary>
        bool IsActive { get; set; }

     }
}
