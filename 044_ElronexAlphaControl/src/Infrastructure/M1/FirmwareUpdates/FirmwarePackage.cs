/*
 * Describes one firmware package: its version, build time, description and details from Info.xml,
 * its firmware binaries and per-culture description texts. A package built from a folder is
 * locally available and carries its firmware list and full base path; one built from a NuGet
 * package and a temporary folder only carries the description data and keeps the NuGet package for
 * later extraction. Localized texts are added after construction through AddLocalization, and
 * SwitchCulture picks the best match for a culture, falling back to the Info.xml texts. Unreadable
 * XML surfaces as BadPackageException.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using NuGet;
using SystemInterface.IO;
using SystemInterface.Xml;
using SystemWrapper.IO;
using SystemWrapper.Xml;
using IPath = SystemInterface.IO.IPath;
using IPackage = NuGet.IPackage;

namespace Elronex.AlphaControl.Infrastructure.M1.FirmwareUpdates
{
    public class FirmwarePackage : IFirmwarePackage, INotifyPropertyChanged
    {
        /// <summary>
        /// Texts read from one localized XML; Details stays null when the file has none.
        /// </summary>
        private class PackageLocalization
        {
            public string Description { get; set; }
            public string Details { get; set; }
        }

        public class PackageFirmware : IPackageFirmware
        {
            public string File { get; set; }

            public FirmwareType Type { get; set; }

            public Version Version { get; set; }
        }

        /// <summary>
        /// Unknown is used only while parsing; entries that stay Unknown are discarded, so
        /// ReadFirmware never adds one.
        /// </summary>
        public enum FirmwareType
        {
            Unknown,
            CmMainApplication,
            CmMainBootloader,
            CmDisplayApplication,
            CmDisplayBootloader,
            LrrApplication,
            LrrApplication_UK,
            LrrApplication_CSMA
        }

        public interface IPackageFirmware
        {
            string File { get; set; }
            FirmwareType Type { get; set; }
            Version Version { get; set; }
        }

        /// <summary>
        /// Keyed by CultureInfo, whose equality compares culture names, so two folders resolving to
        /// the same culture collide in AddLocalization.
        /// </summary>
        private readonly Dictionary<System.Globalization.CultureInfo, PackageLocalization> _localizations;
        /// <summary>
        /// Texts from Info.xml, kept as the fallback for SwitchCulture.
        /// </summary>
        private string _defaultDescription;
        private string _defaultDetails;
        private readonly IXDocumentFactory _xDocumentFactory;
        private readonly IPath _pathImpl;
        public bool LocallyAvailable { get; private set; }
        public string BasePath { get; private set; }
        /// <summary>
        /// Starts empty and is filled only by the folder constructor; FirmwareExtractor and
        /// FirmwareLoader later prune it and rewrite File paths.
        /// </summary>
        public IList<IPackageFirmware> Firmwares { get; private set; } = new List<IPackageFirmware>();
        public Version Version { get; private set; }
        public string Description { get; private set; }
        public DateTime BuildTime { get; private set; }
        public string Details { get; private set; }

        public void SwitchCulture(System.Globalization.CultureInfo info)
        {
            PackageLocalization exactCultureLocalization = null;
            PackageLocalization languageLocalization = null;
            PackageLocalization generalLocalizations = null;

            // Each entry is checked against three tiers: same LCID, same Windows three-letter
            // language name, then a two-letter ISO name ending with the requested one; a later
            // entry in the same tier overwrites an earlier one.
            foreach (KeyValuePair<System.Globalization.CultureInfo, PackageLocalization> localization in _localizations)
            {
                if (localization.Key.LCID == info.LCID)
                {
                    exactCultureLocalization = localization.Value;
                }
                else if (localization.Key.ThreeLetterWindowsLanguageName.Equals(info.ThreeLetterWindowsLanguageName))
                {
                    languageLocalization = localization.Value;
                }
                else if (localization.Key.TwoLetterISOLanguageName.EndsWith(info.TwoLetterISOLanguageName))
                {
                    generalLocalizations = localization.Value;
                }
            }
            // The highest tier found wins. Example: with entries fr-FR and en-US and a request for
            // de-DE, no tier matches, so the Info.xml texts are restored.
            if (exactCultureLocalization != null)
            {
                Description = exactCultureLocalization.Description;
                Details = exactCultureLocalization.Details;
            }
            else if (languageLocalization != null)
            {
                Description = languageLocalization.Description;
                Details = languageLocalization.Details;
            }
            else if (generalLocalizations != null)
            {
                Description = generalLocalizations.Description;
                Details = generalLocalizations.Details;
            }
            else
            {
                Description = _defaultDescription;
                Details = _defaultDetails;
            }
            // Subscribers are notified with the property name Description after both texts are
            // set.
            if (PropertyChanged != null) {
                PropertyChanged(this, new PropertyChangedEventArgs("Description"));
            }
        }

        public IPackage Package { get; private set; }

        /// <summary>
        /// Remote form: only the description data of Info.xml is read from the temporary folder,
        /// Firmwares stays empty and BasePath null.
        /// </summary>
        internal FirmwarePackage(IPath pathImpl, IXDocumentFactory xDocumentFactory, IPackage package, string tempPath): this(pathImpl, xDocumentFactory)
        {
            Package = package;
            ReadDescription(_pathImpl.Combine(tempPath, "Info.xml"));
            LocallyAvailable = false;
        }

        internal FirmwarePackage(IPackage package, string tempPath) : this(new PathWrap(), new XDocumentFactory(), package, tempPath)
        {
            
        }

        /// <summary>
        /// Local form: reads the description data and the firmware list from the same Info.xml and
        /// records the folder's full path.
        /// </summary>
        internal FirmwarePackage(IPath pathImpl, IXDocumentFactory xDocumentFactory, string basePath) : this(pathImpl, xDocumentFactory)
        {
            ReadDescription(_pathImpl.Combine(basePath, "Info.xml"));
            ReadFirmware(_pathImpl.Combine(basePath, "Info.xml"));
            BasePath = _pathImpl.GetFullPath(basePath);
            LocallyAvailable = true;
        }

        internal FirmwarePackage(string basePath) : this(new PathWrap(), new XDocumentFactory(), basePath)
        {

        }

        /// <summary>
        /// Every public constructor chains here first, so the dependencies and the localization map
        /// exist before any XML is read.
        /// </summary>
        private FirmwarePackage(IPath pathImpl, IXDocumentFactory xDocumentFactory)
        {
            _pathImpl = pathImpl;
            _xDocumentFactory = xDocumentFactory;
            _localizations = new Dictionary<System.Globalization.CultureInfo, PackageLocalization>();
        }

        internal void AddLocalization(System.Globalization.CultureInfo info, string localizedXmlPath)
        {
            // The XML is read at once, so the file may be deleted afterwards; a culture already
            // present throws ArgumentException.
            _localizations.Add(info, ReadLocalized(localizedXmlPath));
        }

        private void ReadDescription(string path)
        {
            try
            {
                // Any load or parse failure, including a BuildTime in another format, is wrapped
                // in BadPackageException.
                XDocument xDoc = _xDocumentFactory.Load(path).Document;

                XElement element = xDoc.Descendants("Description").FirstOrDefault();
                // Missing elements leave their properties unset, for example Version null and
                // BuildTime default(DateTime).
                if (element != null) {
                    Description = element.Value;
                    _defaultDescription = Description;
                }
                element = xDoc.Descendants("BuildTime").FirstOrDefault();
                if (element != null) {
                    // Exact-format parse; passing null as provider uses the current culture.
                    BuildTime = DateTime.ParseExact(element.Value, "yyyy-MM-dd HH:mm:ss", null);
                }
                element = xDoc.Descendants("Details").FirstOrDefault();
                if (element != null) {
                    Details = element.Value;
                    _defaultDetails = Details;
                }
                element = xDoc.Descendants("Version").FirstOrDefault();
                if (element != null && element.Value != null)
                {
                    // The text must parse as System.Version, such as 1.2.3; otherwise the whole
                    // read fails.
                    Version = new Version(element.Value);
                }
            }
            catch (Exception e)
            {
                throw new BadPackageException("Bad Package", e);
            }
        }

        private void ReadFirmware(string path)
        {
            try
            {
                // Descendants finds Firmware elements at any depth; only a failure to load the
                // document aborts, while a bad single entry is dropped.
                List<XElement> firmwares = _xDocumentFactory.Load(path).Document.Descendants("Firmware").ToList();
                foreach (XElement firmware in firmwares)
                {
                    PackageFirmware pak = new PackageFirmware();
                    try
                    {
                        XElement pFile = firmware.Descendants("File").FirstOrDefault();
                        // An entry needs a non-blank File; otherwise pak becomes null and the
                        // later steps skip it.
                        if (pFile != null)
                        {
                            pak.File = pFile.Value;
                            if (string.IsNullOrWhiteSpace(pak.File))
                            {
                                pak = null;
                            }
                        }
                        else
                        {
                            pak = null;
                        }

                        XElement pType = firmware.Descendants("Type").FirstOrDefault();
                        if (pType != null && pak != null)
                        {
                            FirmwareType type = FirmwareType.Unknown;
                            // The Type text must match one of these strings exactly, including
                            // case; any other value or a missing Type drops the entry.
                            switch (pType.Value)
                            {
                                case "ELRONEX.M1.CmMain.Application":
                                    type = FirmwareType.CmMainApplication;
                                    break;
                                case "ELRONEX.M1.CmMain.Bootloader":
                                    type = FirmwareType.CmMainBootloader;
                                    break;
                                case "ELRONEX.M1.CmDisplay.Application":
                                    type = FirmwareType.CmDisplayApplication;
                                    break;
                                case "ELRONEX.M1.CmDisplay.Bootloader":
                                    type = FirmwareType.CmDisplayBootloader;
                                    break;
                                case "ELRONEX.M1.Lrr.Application":
                                    type = FirmwareType.LrrApplication;
                                    break;
                                case "ELRONEX.M1.Lrr.Application.Uk":
                                    type = FirmwareType.LrrApplication_UK;
                                    break;
                                case "ELRONEX.M1.Lrr.Application.CSMA":
                                    type = FirmwareType.LrrApplication_CSMA;
                                    break;
                                default:
                                    break;
                            }
                            if (type != FirmwareType.Unknown)
                            {
                                pak.Type = type;
                            }
                            else
                            {
                                pak = null;
                            }
                        }
                        else
                        {
                            pak = null;
                        }

                        pType = firmware.Descendants("Version").FirstOrDefault();
                        // Version is optional: without it the entry is kept with a null Version,
                        // but unparsable text throws and the catch below drops the entry.
                        if (pType != null && pak != null)
                        {
                            pak.Version = new Version(pType.Value);
                        }
                    }
                    catch
                    {
                        pak = null;
                    }

                    if (pak != null)
                    {
                        Firmwares.Add(pak);
                    }
                }
            }
            catch (Exception e)
            {
                throw new BadPackageException("Bad Package", e);
            }
        }

        private PackageLocalization ReadLocalized(string path)
        {
            PackageLocalization ret = new PackageLocalization();
            try
            {
                XDocument xDoc = _xDocumentFactory.Load(path).Document;
                // Description is required, since First throws when it is missing; Details is
                // optional.
                ret.Description = xDoc.Descendants("Description").First().Value;
                XElement details = xDoc.Descendants("Details").FirstOrDefault();
                if (details != null)
                {
                    ret.Details = details.Value;
                }
            }
            catch
            {
                // Unlike ReadDescription, the cause is not kept as InnerException.
                throw new BadPackageException("Bad Package");
            }
            return ret;
        }

        public event PropertyChangedEventHandler PropertyChanged;
    }
}
