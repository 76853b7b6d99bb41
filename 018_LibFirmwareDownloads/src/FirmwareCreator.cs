using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Security.Permissions;
using System.Text;
using System.Xml;
using NuGet;

namespace Lib.FirmwareDownloads
{
    /// <summary>
    /// Creates a new firmware file
    /// </summary>
    public static class FirmwareCreator
    {
        /// <summary>
        /// Packages the firmware parts
        /// </summary>
        /// <param name="type">optional, the firmwaretype this is for, if you leave it on unknown it'll be a generic firmware</param>
        /// <param name="version">the version of the firmware</param>
        /// <param name="powerModulePath">the patch to the new Power Module firmware, can be empty</param>
        /// <param name="controlModulePath">the patch to the new Control Module firmware, can be empty</param>
        /// <param name="secondStagePath">the patch to the new 2nd Stage Module firmware, can be empty</param>
        /// <param name="controlModuleGraphicsPath">the patch to the Graphics Control Module graphics firmware, can be empty</param>
        /// <param name="ticModulePath">the patch to the Transponder Interface Controller firmware, can be empty</param>
        /// <param name="ticModuleDataPath">the patch to the Transponder Interface Controller data firmware, can be empty</param>
        /// <param name="defaultDescription">a default description for the firmware</param>
        /// <param name="outPath">the folder the packaged firmware should be stored in</param>
        /// <param name="localizedDescriptions">an optional dictionary containing additional localized descriptions</param>
        /// <returns>true on succes, false on any type of exception (no specific information is given)</returns>
        [FileIOPermission(SecurityAction.Demand)]
        public static bool PackageFirmware(FirmwareType type, Version version, string powerModulePath, string controlModulePath, string secondStagePath, string controlModuleGraphicsPath, 
                                           string ticModulePath, string ticModuleDataPath, string defaultDescription, string outPath, Dictionary<CultureInfo, string> localizedDescriptions = null)
        {
            //optional param, we need it for later use
            if (localizedDescriptions == null)
            {
                // Replaced with an empty dictionary so the localization loop below runs zero times
                // instead of throwing on null.
                localizedDescriptions = new Dictionary<CultureInfo, string>();
            }

            // A random name under the temp folder keeps separate packaging runs apart. The whole
            // folder is deleted in finally, whatever the outcome.
            string packageFolderPath = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            try
            {
                ManifestMetadata metadata = new ManifestMetadata
                                                {
                                                    Authors = "ELRONEX",
                                                    Version = version.ToString(),
                                                    Id = FirmwareValues.PACKAGE_NAME,
                                                    Description = defaultDescription
                                                };

                PackageBuilder packageBuilder = new PackageBuilder();
                
                Directory.CreateDirectory(packageFolderPath);

                // Description.xml sits at the package root, which is where
                // FirmwarePackage.ReadDescription looks for it after extraction or loading.
                CreateXml(packageFolderPath, defaultDescription, version, DateTime.Now, type);
                Directory.CreateDirectory(Path.Combine(packageFolderPath, FirmwareValues.LOCALIZATION_DIRECTORY));
                
                // Each culture gets its own subfolder named by its LCID. The extractor and loader
                // turn that folder name back into a culture with int.Parse.
                foreach (var locale in localizedDescriptions)
                {
                    CreateLocalizedXml(packageFolderPath, locale.Key, locale.Value);
                }

                Directory.CreateDirectory(Path.Combine(packageFolderPath, FirmwareValues.FIRMWARE_DIRECTORY));

                // copy the parts in the correct directories, these can be empty//
                if (!string.IsNullOrEmpty(powerModulePath))
                {
                    // Each part is copied under a fixed name, because the extractor and loader
                    // identify a part by how its path ends, not by the source file name. An empty
                    // path leaves that part out of the package.
                    File.Copy(powerModulePath, Path.Combine(packageFolderPath, FirmwareValues.FIRMWARE_DIRECTORY, FirmwareValues.POWER_MODULE_FILE));
                }

                if (!string.IsNullOrEmpty(controlModulePath))
                {
                    File.Copy(controlModulePath, Path.Combine(packageFolderPath, FirmwareValues.FIRMWARE_DIRECTORY, FirmwareValues.CONTROL_MODULE_FILE));
                }

                if (!string.IsNullOrEmpty(secondStagePath))
                {
                    File.Copy(secondStagePath, Path.Combine(packageFolderPath, FirmwareValues.FIRMWARE_DIRECTORY, FirmwareValues.SECOND_STAGE_MODULE_FILE));
                }

                if (!string.IsNullOrEmpty(controlModuleGraphicsPath))
                {
                    File.Copy(controlModuleGraphicsPath, Path.Combine(packageFolderPath, FirmwareValues.FIRMWARE_DIRECTORY, FirmwareValues.CONTROL_MODULE_GRAPHICS_FILE));
                }
                
                if (!string.IsNullOrEmpty(ticModulePath))
                {
                    File.Copy(ticModulePath, Path.Combine(packageFolderPath, FirmwareValues.FIRMWARE_DIRECTORY, FirmwareValues.TIC_MODULE_FILE));
                }

                if (!string.IsNullOrEmpty(ticModuleDataPath))
                {
                    File.Copy(ticModuleDataPath, Path.Combine(packageFolderPath, FirmwareValues.FIRMWARE_DIRECTORY, FirmwareValues.TIC_MODULE_DATA_FILE));
                }

                // The "**" source takes every file under the staging folder recursively and maps
                // it to the package root, keeping the Firmware and Localized subfolders.
                packageBuilder.PopulateFiles(packageFolderPath, new[] { new ManifestFile { Source = "**", Target = "/" } });
                packageBuilder.Populate(metadata);

                string nupkgPath = Path.Combine(outPath, "G1Firmwares." + version + ".nupkg");
                string g1FwPath = Path.Combine(outPath, "G1Firmwares." + version + ".g1fw");

                // FileMode.Create overwrites an existing package of the same version.
                using (FileStream file = File.Open(nupkgPath, FileMode.Create))
                {
                    packageBuilder.Save(file);
                }

                // The .g1fw is a byte copy of the .nupkg. Overwrite is allowed so repackaging a
                // version replaces both files.
                File.Copy(nupkgPath, g1FwPath, true);

                return true;
            }
            catch
            {
                // Any failure, including an unreadable source part or a bad outPath, only yields
                // false, and files already written to outPath stay.
                return false;
            }
            finally
            {
                if (Directory.Exists(packageFolderPath))
                {
                    // Runs on both success and failure, so the staging folder does not outlive the
                    // call unless the delete itself throws.
                    Directory.Delete(packageFolderPath, true);
                }
            }
        }

        /// <summary>
        /// Creates the xml for an app package 
        /// </summary>
        /// <param name="path">path it is to be saved in</param>
        /// <param name="defaultDescription">the description for the firmware</param>
        /// <param name="version">the version of the firmware</param>
        /// <param name="timePublished">the time it's been packaged, use DateTime.Now for ease</param>
        /// <param name="type">the type of firmware package</param>
        [FileIOPermission(SecurityAction.Demand)]
        private static void CreateXml(string path, string defaultDescription, Version version, DateTime timePublished, FirmwareType type)
        {
            string file = Path.Combine(path, FirmwareValues.XML_FILE_NAME);
            using (XmlWriter writer = new XmlTextWriter(file, Encoding.UTF8))
            {
                writer.WriteStartDocument();
                writer.WriteStartElement(FirmwareValues.ROOT_XML_NAME);
                writer.WriteAttributeString(FirmwareValues.DESCRIPTION_XML_NAME, defaultDescription);
                // Stored as a UTC file time in invariant digits so ReadDescription can read it
                // back with long.TryParse and DateTime.FromFileTimeUtc on any machine culture.
                writer.WriteAttributeString(FirmwareValues.TIME_PUBLISHED_XML_NAME, timePublished.ToFileTimeUtc().ToString(CultureInfo.InvariantCulture));
                writer.WriteAttributeString(FirmwareValues.VERSION_XML_NAME, version.ToString());
                // Written as the enum name, for example "CanBus", and read back with
                // Enum.TryParse.
                writer.WriteAttributeString(FirmwareValues.FIRMWARE_TYPE_XML_NAME, type.ToString());
                writer.WriteEndElement();
                writer.WriteEndDocument();
            }
        }

        /// <summary>
        /// Creates the xml for a specific localization
        /// </summary>
        /// <param name="path">path it's to be saved in</param>
        /// <param name="info">the localization information, CultureInfo.LCID is used as integer key</param>
        /// <param name="description">the localized description</param>
        [FileIOPermission(SecurityAction.Demand)]
        private static void CreateLocalizedXml(string path, CultureInfo info, string description)
        {
            // For example, en-US has LCID 1033, which gives Localized\1033\Description.xml.
            string newPath = Path.Combine(path, FirmwareValues.LOCALIZATION_DIRECTORY, info.LCID.ToString(CultureInfo.InvariantCulture));
            Directory.CreateDirectory(newPath);
            string file = Path.Combine(newPath, FirmwareValues.XML_FILE_NAME);

            using (XmlWriter writer = new XmlTextWriter(file, Encoding.UTF8))
            {
                writer.WriteStartDocument();
                writer.WriteStartElement(FirmwareValues.ROOT_XML_NAME);
                writer.WriteAttributeString(FirmwareValues.DESCRIPTION_XML_NAME, description);
                writer.WriteEndElement();
                writer.WriteEndDocument();
            }
        }
    }
}
