/*
 * Builds a locally available firmware package from an already extracted folder, reading its
 * Info.xml and matching its entries against the files found on disk.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace Elronex.AlphaControl.Infrastructure.M1.FirmwareUpdates
{
    public static class FirmwareLoader
    {
        public static IFirmwarePackage LoadFromFolder(string path)
        {
            List<string> localizedXmls = new List<string>();
            List<string> firmwares = new List<string>();
            foreach (string foundFile in Directory.GetFiles(path, "*", SearchOption.AllDirectories))
            {
                // Files are sorted by a substring anywhere in the full path, checking Localized
                // before Firmware.
                if (foundFile.Contains("Localized"))
                {
                    localizedXmls.Add(foundFile);
                }
                else if (foundFile.Contains("Firmware"))
                {
                    firmwares.Add(foundFile);
                }
            }
            FirmwarePackage fp = new FirmwarePackage(path);

            // Entries from Info.xml with no matching file name among the found files are removed;
            // matched ones get the full file path. Backwards iteration keeps RemoveAt from
            // skipping entries.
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
                // A localization folder whose name is no valid LCID or culture name, or whose XML
                // is unreadable, is skipped.
                try
                {
                    string cultureName = Directory.GetParent(supportedXml).Name;
                    int lcid;
                    CultureInfo culture = (Int32.TryParse(cultureName, out lcid)) ? new CultureInfo(lcid) : new CultureInfo(cultureName);
                    fp.AddLocalization(culture, Path.GetFullPath(supportedXml));
                }
                catch
                {
                    //ignore bad folders
                }
            }
            return fp;
        }
    }
}
