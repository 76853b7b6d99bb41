using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Permissions;
using System.Globalization;
using NuGet;

namespace Lib.FirmwareDownloads
{
    /// <summary>
    /// Class for extracting packages
    /// </summary>
    public static class FirmwareExtractor
    {
        /// <summary>
        /// Extracts a package
        /// </summary>
        /// <param name="path">the path the package should be installed in</param>
        /// <param name="package">the package</param>
        /// <exception cref="DownloadFailedException">
        /// If the file does not exist or is not valid (cannot be parsed, firmware files not found) 
        /// this exception is thrown <para>Note: no IO exceptions are thrown, instead this exception is thrown with the IO exception as inner</para>
        /// </exception>
        /// <returns>the firmware package or null</returns>
        public static IFirmwarePackage ExtractPackage(string path, IPackage package)
        {
            // Appending "\.." roots the file system at the parent folder, so path becomes one
            // package folder among its siblings.
            return ExtractPackage(path, new PhysicalFileSystem(path + "\\.."), package);
        }

        /// <summary>
        /// Extracts a package
        /// </summary>
        /// <param name="path">the path the package should be installed in</param>
        /// <param name="fileSystem">the specific file system for the package, normally a parent storing all packages on a computer</param>
        /// <param name="package">the package</param>
        /// <exception cref="DownloadFailedException">
        /// If the file does not exist or is not valid (cannot be parsed, firmware files not found) 
        /// this exception is thrown <para>Note: no IO exceptions are thrown, instead this exception is thrown with the IO exception as inner</para>
        /// </exception>
        /// <returns>the firmware package or null</returns>
        [FileIOPermission(SecurityAction.Assert, Unrestricted = true)]
        [SecurityPermission(SecurityAction.Assert, Unrestricted = true)]
        public static IFirmwarePackage ExtractPackage(string path, IFileSystem fileSystem, IPackage package)
        {
            // Any earlier extraction in this folder is removed first, so stale parts or
            // localizations cannot be picked up with the new package.
            if (Directory.Exists(path))
            {
                Directory.Delete(path, true);
            }

            List<string> localizedFiles = new List<string>();
            List<string> firmwareFiles = new List<string>();

            try
            {
                foreach (IPackageFile file in package.GetFiles())
                {
                    string savePath = Path.Combine(path, file.Path);
                    // Every file is written out before it is classified. A failure here, even
                    // halfway through, surfaces as DownloadFailedException with the cause as the
                    // inner exception.
                    fileSystem.AddFile(savePath, file.GetStream());

                    // EffectivePath is used to classify the file, but file.Path is what gets
                    // stored and later joined with path.
                    if (file.EffectivePath.StartsWith(FirmwareValues.LOCALIZATION_DIRECTORY))
                    {
                        localizedFiles.Add(file.Path);
                    }
                    else if (file.EffectivePath.StartsWith(FirmwareValues.FIRMWARE_DIRECTORY))
                    {
                        firmwareFiles.Add(file.Path);
                    }
                }
            }
            catch (Exception e)
            {
                throw new DownloadFailedException("Getting the package", e);
            }

            // Reads Description.xml from the package root and throws BadPackageException when it
            // is missing or cannot be parsed.
            FirmwarePackage loadedPackage = new FirmwarePackage(path);

            // Parts are matched by file-name ending. A file under Firmware with any other name is
            // ignored, and in the else-if chain the first match decides.
            foreach (var firmwareFile in firmwareFiles)
            {
                if (firmwareFile.EndsWith(FirmwareValues.POWER_MODULE_FILE))
                {
                    loadedPackage.AddPart(new FirmwarePart(UpdatablePart.PowerModule, Path.GetFullPath(Path.Combine(path, firmwareFile))));
                }
                else if (firmwareFile.EndsWith(FirmwareValues.CONTROL_MODULE_FILE))
                {
                    loadedPackage.AddPart(new FirmwarePart(UpdatablePart.ControlModule, Path.GetFullPath(Path.Combine(path, firmwareFile))));
                }
                else if (firmwareFile.EndsWith(FirmwareValues.SECOND_STAGE_MODULE_FILE))
                {
                    loadedPackage.AddPart(new FirmwarePart(UpdatablePart.SecondStageModule, Path.GetFullPath(Path.Combine(path, firmwareFile))));
                }
                else if (firmwareFile.EndsWith(FirmwareValues.CONTROL_MODULE_GRAPHICS_FILE))
                {
                    loadedPackage.AddPart(new FirmwarePart(UpdatablePart.ControlModule_Graphics, Path.GetFullPath(Path.Combine(path, firmwareFile))));
                }
                else if (firmwareFile.EndsWith(FirmwareValues.TIC_MODULE_FILE))
                {
                    loadedPackage.AddPart(new FirmwarePart(UpdatablePart.TicModule, Path.GetFullPath(Path.Combine(path, firmwareFile))));
                }
                else if (firmwareFile.EndsWith(FirmwareValues.TIC_MODULE_DATA_FILE))
                {
                    loadedPackage.AddPart(new FirmwarePart(UpdatablePart.TicModule_Data, Path.GetFullPath(Path.Combine(path, firmwareFile))));
                }
            }

            foreach (var localizedFile in localizedFiles)
            {
                // The parent folder name is the culture LCID written by FirmwareCreator. A
                // non-numeric or unknown value throws from int.Parse or CultureInfo.
                string lcidPath = Directory.GetParent(localizedFile).Name;
                loadedPackage.AddLocalization(new CultureInfo(int.Parse(lcidPath)), Path.GetFullPath(Path.Combine(path, localizedFile)));
            }

            return loadedPackage;
        }

        /// <summary>
        /// Extracts the package information
        /// 
        /// Note this code only extracts the needed files, it'll take a bit to get the information but no additional resources are taken
        /// </summary>
        /// <param name="package">the package retrieved by a package repository</param>
        /// <returns>the package, populated with all document values</returns>
        public static IFirmwarePackage GetPackageInformation(IPackage package)
        {
            // Each call gets a fresh random temp folder, which the overload below deletes again
            // once the descriptions are read.
            string tempPath = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            return GetPackageInformation(tempPath, new PhysicalFileSystem(tempPath + "\\.."), package);
        }

        /// <summary>
        /// Extracts the package information
        /// 
        /// Note this code only extracts the needed files, it'll take a bit to get the information but no additional resources are taken
        /// </summary>
        /// <param name="tempPath">the path for the temporary location of the package files</param>
        /// <param name="fileSystem">the file system to save the temporary files to</param>
        /// <param name="package">the package retrieved by a package repository</param>
        /// <returns>the package, populated with all document values</returns>
        public static IFirmwarePackage GetPackageInformation(string tempPath, IFileSystem fileSystem, IPackage package)
        {
            if (Directory.Exists(tempPath))
            {
                Directory.Delete(tempPath, true);
            }

            List<string> localizedFiles = new List<string>();

            try
            {
                foreach (IPackageFile file in package.GetFiles())
                {
                    var savePath = Path.Combine(tempPath, file.Path);
                    // Firmware parts are written too but not recorded, since only the description
                    // and localizations are read here.
                    fileSystem.AddFile(savePath, file.GetStream());

                    if (file.EffectivePath.StartsWith(FirmwareValues.LOCALIZATION_DIRECTORY))
                    {
                        localizedFiles.Add(file.Path);
                    }
                }
            }
            catch (Exception e)
            {
                throw new DownloadFailedException("Getting the package", e);
            }

            // The web package keeps the IPackage so GetPackageBlocking can extract it later. Its
            // texts are read now because the folder is deleted below.
            FirmwarePackage loadedPackage = new FirmwarePackage(package, tempPath);

            foreach (var localizedFile in localizedFiles)
            {
                string lcidPath = Directory.GetParent(localizedFile).Name;
                loadedPackage.AddLocalization(new CultureInfo(int.Parse(lcidPath)), Path.GetFullPath(Path.Combine(tempPath, localizedFile)));
            }

            // Everything is already held in memory at this point. The returned package is not
            // locally available and has no BasePath.
            if (Directory.Exists(tempPath))
            {
                Directory.Delete(tempPath, true);
            }
            return loadedPackage;
        }

    }
}
