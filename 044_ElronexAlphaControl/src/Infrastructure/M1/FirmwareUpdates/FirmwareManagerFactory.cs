/*
 * Creates the firmware manager for one firmware id, feed URL and local storage root.
 */
namespace Elronex.AlphaControl.Infrastructure.M1.FirmwareUpdates
{
    public static class FirmwareManagerFactory
    {
        public static IFirmwareManager GetManager(string firmwareId, string serverUrl, string firmwareStorageBasePath)
        {
            return new FirmwareManager(firmwareId, serverUrl, firmwareStorageBasePath);
        }
    }
}
