using System;
using System.IO;
using Elronex.Library.Settings;

namespace Elronex.AlphaControl.Domain.Settings
{
    /// <summary>
    /// These are the shared settings for downloading and storing firmware packages.
    /// </summary>
    public abstract class FirmwareUpdateBaseSettings
    {
        /// <summary>
        /// Nuget id to use
        /// </summary>
        public abstract string FirmwarePackageId { get; set; }

        [Setting(DefaultValue = "https://artifacts.example/artifactory/api/nuget/SoftwareUpdates")]
        public string ServerPath { get; set; }

        /// <summary>
        /// Temporary location where firmware files will be stored.
        /// </summary>
        [Setting(DefaultValue = @"\Firmwares")]
        public string StoragePath { get; set; }

        /// <summary>
        /// Show the actual storagepath to use.
        /// </summary>
        public string GetFullStoragePath()
        {
            // A path that starts with a single backslash is relative to the shared Documents
            // folder. For example, \Firmwares becomes
            // CommonDocuments\ELRONEX\alphaControl\Firmwares. A path starting with \\ is a UNC
            // path and is returned unchanged.
            if (StoragePath.StartsWith(@"\") && !StoragePath.StartsWith(@"\\"))
            {
                return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonDocuments), "ELRONEX", "alphaControl", StoragePath.TrimStart(new[] { '\\' }));
            }
            return StoragePath;
        }
    }
}
