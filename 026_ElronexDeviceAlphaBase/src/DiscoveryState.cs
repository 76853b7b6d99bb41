namespace Elronex.Device.AlphaBase
{
    /// <summary>
    /// Declares the possible device states.
    /// </summary>
    public enum DiscoveryState
    {
        /// <summary>
        /// A new device was discovered.
        /// </summary>
        New = 0,

        /// <summary>
        /// A known device was removed.
        /// </summary>
        Removed = 1,

        // Names the add-in uses for the states above.
        Erected = New,
        Discovered = New,
        Disconnected = Removed,
    }
}
