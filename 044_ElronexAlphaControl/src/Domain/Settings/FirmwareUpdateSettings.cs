using Elronex.Library.Settings;
using System;
using System.IO;

namespace Elronex.AlphaControl.Domain.Settings
{
    public class FirmwareUpdateSettings
    {
        /// <summary>
        /// Returns the Firmware Package Id to download
        /// </summary>
        /// <remarks>Since ME only downloads firmware files for APD/G1, Firmware is parameterized to only send G1Firmwares</remarks>
        [Setting(DefaultValue = "G1Firmwares")]
        public string FirmwarePackageId { get; set; }
        
        /// <summary>
        /// Returns the Uri for the Firmware Update server
        /// </summary>
        [Setting(DefaultValue = "http://software-updates.example/SoftwareUpdates")]
        public string ServerPath { get; set; }
        
        /// <summary>
        /// Returns the path where the downloaded firmware file or files should be stored
        /// </summary>
        [Setting(DefaultValue = @"\Firmwares")]
        public string StoragePath { get; set; }

        /// <summary>
        /// If the setting is relative, the storage path is relative to the shared documents folder of the application
        /// </summary>
        public string GetFullStoragePath()
        {
            // A single leading backslash marks a path relative to common documents. UNC paths
            // ("\\") and any other value are used unchanged, and a null StoragePath throws.
            if (StoragePath.StartsWith(@"\") && !StoragePath.StartsWith(@"\\"))
            {
                // The backslash is trimmed because Path.Combine would treat "\Firmwares" as rooted
                // and drop the earlier parts. The default gives <common
                // documents>\ELRONEX\alphaControl\Firmwares.
                return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonDocuments), "ELRONEX", "alphaControl", StoragePath.TrimStart(new char[] { '\\' }));
            }
            else
            {
                return StoragePath;
            }
        }
    }
}
