using System.Security.Permissions;

namespace Lib.FirmwareDownloads
{
    /// <summary>
    /// Class factory for creating firmware managers
    /// </summary>
    public static class FirmwareManagerFactory
    {
        /// <summary>
        /// Gets the manager for the firmware repository
        /// </summary>
        /// <param name="firmwareId">The package name to be searched for on the feed</param>
        /// <param name="serverUrl">The url of the Nuget feed server</param>
        /// <param name="firmwareStorageBasePath">The path to where all the firmware can be stored locally</param>
        /// <see cref="FirmwareManager"/>
        /// <returns> The manager for the firmware repository</returns>
        public static IFirmwareManager GetManager(string firmwareId, string serverUrl, string firmwareStorageBasePath)
        {
            // Every call builds a new manager with its own repository factory. Managers for the
            // same id and base path share only the folder on disk.
            return new FirmwareManager(firmwareId, serverUrl, firmwareStorageBasePath);
        }
    }
}
