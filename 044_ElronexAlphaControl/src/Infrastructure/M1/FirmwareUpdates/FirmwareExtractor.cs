/*
 * Copies the files of a NuGet firmware package to disk and turns them into an IFirmwarePackage.
 * ExtractPackage keeps the files in a target folder and builds a locally available package whose
 * firmware entries point at the extracted binaries. GetPackageInformation extracts to a temporary
 * folder only to read Info.xml and the localized texts, then deletes it and returns a package that
 * still wraps the NuGet package. Both reject package paths that would land outside their folder
 * and wrap copy failures in DownloadFailedException.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using NuGet;

namespace Elronex.AlphaControl.Infrastructure.M1.FirmwareUpdates
{
    public static class FirmwareExtractor
    {
        public static IFirmwarePackage ExtractPackage(string path, IPackage package)
        {
            // The file system is rooted at the parent of the target folder.
            return ExtractPackage(path, new PhysicalFileSystem(path + "\\.."), package);
        }

        public static IFirmwarePackage ExtractPackage(string path, IFileSystem fileSystem, IPackage package)
        {
            // Clearing the target first keeps files from an earlier extraction out of the firmware
            // matching below.
            if (Directory.Exists(path))
            {
                Directory.Delete(path, true);
            }
            List<string> localizedXmls = new List<string>();
            List<string> firmwares = new List<string>();

            try
            {
                foreach (NuGet.IPackageFile file in package.GetFiles())
                {
                    string outputPath = GetOutputPath(path, file.Path);
                    fileSystem.AddFile(outputPath, file.GetStream());
                    if (file.EffectivePath.StartsWith("Localized"))
                    {
                        localizedXmls.Add(outputPath);
                    }
                    else if (file.EffectivePath.StartsWith("Firmware"))
                    {
                        firmwares.Add(outputPath);
                    }
                }

            }
            catch (Exception e)
            {
                // This also covers the InvalidDataException from GetOutputPath for an escaping
                // path.
                throw new DownloadFailedException("Getting the package", e);
            }
            FirmwarePackage fp = new FirmwarePackage(path);

            // Walks backwards so RemoveAt does not shift entries not yet visited. Info.xml names
            // firmware by bare file name: with entries x.bin and y.bin and only Firmware\x.bin in
            // the package, y.bin is dropped and x.bin's File becomes the extracted path.
            for (int i = fp.Firmwares.Count - 1; i >= 0; i--)
            {
                FirmwarePackage.IPackageFirmware fm = fp.Firmwares[i];
                string existingPath = firmwares.FirstOrDefault(name => Path.GetFileName(name).Equals(fm.File));
                if (string.IsNullOrEmpty(existingPath))
                {
                    fp.Firmwares.RemoveAt(i);
                }
                else
                {
                    fm.File = existingPath;
                }
            }

            foreach (string supportedXml in localizedXmls)
            {
                try
                {
                    string cultureName = Directory.GetParent(supportedXml).Name;
                    int lcid;
                    // Any failure here, such as an unknown culture name, a duplicate culture or
                    // unreadable XML, skips only that folder.
                    CultureInfo culture = (Int32.TryParse(cultureName, out lcid)) ? new CultureInfo(lcid) : new CultureInfo(cultureName);
                    fp.AddLocalization(culture, Path.GetFullPath(supportedXml));
                }
                catch (Exception)
                {
                    //ignore bad folders
                }
            }
            return fp;
        }

        public static IFirmwarePackage GetPackageInformation(IPackage package)
        {
            string tempPath = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            return GetPackageInformation(tempPath, new PhysicalFileSystem(tempPath + "\\.."), package);
        }

        public static IFirmwarePackage GetPackageInformation(string tempPath, IFileSystem fileSystem, IPackage package)
        {
            if (Directory.Exists(tempPath))
            {
                Directory.Delete(tempPath, true);
            }
            List<string> localizedXmls = new List<string>();

            try
            {
                foreach (IPackageFile file in package.GetFiles())
                {
                    string outputPath = GetOutputPath(tempPath, file.Path);
                    fileSystem.AddFile(outputPath, file.GetStream());
                    if (file.EffectivePath.StartsWith("Localized"))
                    {
                        // Stores the package-relative path; it is joined with tempPath when the
                        // localization is read.
                        localizedXmls.Add(file.Path);
                    }
                }

            }
            catch (Exception e)
            {
                throw new DownloadFailedException("Getting the package", e);
            }
            FirmwarePackage fp = new FirmwarePackage(package, tempPath);
            foreach (string supportedXml in localizedXmls)
            {
                string cultureName = Directory.GetParent(supportedXml).Name;
                // The culture folder may be named with a numeric LCID or with a culture name.
                int lcid;
                CultureInfo culture = (Int32.TryParse(cultureName, out lcid)) ? new CultureInfo(lcid) : new CultureInfo(cultureName);
                // There is no catch here, so a bad culture folder or localized XML aborts the
                // whole call.
                fp.AddLocalization(culture, Path.GetFullPath(Path.Combine(tempPath, supportedXml)));
            }
            // AddLocalization has already read the XML text into memory, so the temporary files
            // can be removed.
            if (Directory.Exists(tempPath))
            {
                Directory.Delete(tempPath, true);
            }
            return fp;
        }

        private static string GetOutputPath(string basePath, string relativePath)
        {
            // Appending a separator stops a sibling such as \pkg2 from passing the prefix test for
            // \pkg.
            string baseFullPath = Path.GetFullPath(basePath).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            string outputPath = Path.Combine(basePath, relativePath);
            // A relative path like ..\x.txt resolves outside the base and is rejected.
            if (!Path.GetFullPath(outputPath).StartsWith(baseFullPath, StringComparison.OrdinalIgnoreCase))
            {
                throw new InvalidDataException("Package file path outside of the package folder: " + relativePath);
            }
            return outputPath;
        }
    }
}
