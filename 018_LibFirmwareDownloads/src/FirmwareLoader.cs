/*
 * Rebuilds a firmware package from a folder that has already been extracted, with no network
 * access. Every file below the folder is sorted into localization or firmware lists by its path.
 * The FirmwarePackage constructor reads the root Description.xml, then each recognised firmware
 * file becomes a part and each localization folder becomes a description. Failures are not caught
 * here; FirmwareManager.CheckForLocalPackages catches them and skips that folder.
 */
using System.Collections.Generic;
using System.IO;
using System.Security.Permissions;
using System.Globalization;

namespace Lib.FirmwareDownloads
{
    /// <summary>
    /// Loads packages
    /// </summary>
    public static class FirmwareLoader
    {
        /// <summary>
        /// Loads a package from a folder
        /// </summary>
        /// <param name="path">the temporary path of the package folder</param>
        /// <returns>the loaded package or null</returns>
        [SecurityPermission(SecurityAction.Assert, Unrestricted = true)]
        public static IFirmwarePackage LoadFromFolder(string path)
        {
            List<string> localizedFiles = new List<string>();
            List<string> firmwareFiles = new List<string>();

            string[] files = Directory.GetFiles(path, "*", SearchOption.AllDirectories);

            foreach (string file in files)
            {
                // The test is on the full path, and localization is checked first, so a path
                // containing both names is treated as a localization.
                if (file.Contains(FirmwareValues.LOCALIZATION_DIRECTORY))
                {
                    localizedFiles.Add(file);
                }
                else if (file.Contains(FirmwareValues.FIRMWARE_DIRECTORY))
                {
                    firmwareFiles.Add(file);
                }
            }

            // Throws BadPackageException if Description.xml is missing or not valid XML.
            FirmwarePackage loadedPackage = new FirmwarePackage(path);

            foreach (var firmwareFile in firmwareFiles)
            {
                // Files with none of the six names are ignored.
                if (firmwareFile.EndsWith(FirmwareValues.POWER_MODULE_FILE))
                {
                    loadedPackage.AddPart(new FirmwarePart(UpdatablePart.PowerModule, Path.GetFullPath(firmwareFile)));
                }
                else if (firmwareFile.EndsWith(FirmwareValues.CONTROL_MODULE_FILE))
                {
                    loadedPackage.AddPart(new FirmwarePart(UpdatablePart.ControlModule, Path.GetFullPath(firmwareFile)));
                }
                else if (firmwareFile.EndsWith(FirmwareValues.SECOND_STAGE_MODULE_FILE))
                {
                    loadedPackage.AddPart(new FirmwarePart(UpdatablePart.SecondStageModule, Path.GetFullPath(firmwareFile)));
                }
                else if (firmwareFile.EndsWith(FirmwareValues.CONTROL_MODULE_GRAPHICS_FILE))
                {
                    loadedPackage.AddPart(new FirmwarePart(UpdatablePart.ControlModule_Graphics, Path.GetFullPath(firmwareFile)));
                }
                else if (firmwareFile.EndsWith(FirmwareValues.TIC_MODULE_FILE))
                {
                    loadedPackage.AddPart(new FirmwarePart(UpdatablePart.TicModule, Path.GetFullPath(firmwareFile)));
                }
                else if (firmwareFile.EndsWith(FirmwareValues.TIC_MODULE_DATA_FILE))
                {
                    loadedPackage.AddPart(new FirmwarePart(UpdatablePart.TicModule_Data, Path.GetFullPath(firmwareFile)));
                }
            }

            foreach (var localizedFile in localizedFiles)
            {
                // The folder name must be an integer culture id; a non-numeric name makes
                // int.Parse throw, and a repeated culture makes AddLocalization throw.
                string lcidPath = Directory.GetParent(localizedFile).Name;
                loadedPackage.AddLocalization(new CultureInfo(int.Parse(lcidPath)), Path.GetFullPath(localizedFile));
            }

            return loadedPackage;
        }
    }
}
