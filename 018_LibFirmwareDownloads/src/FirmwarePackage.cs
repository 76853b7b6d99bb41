using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Xml;
using NuGet;

namespace Lib.FirmwareDownloads
{
    /// <summary>
    /// Internal class for easy accessing of both package, and additional info
    /// 
    /// after all these can be combined into 1 class
    /// the type specific stuff should be implemented in the classes which call the library
    /// </summary>
    internal class FirmwarePackage : IInternalFirmwarePackage
    {
        private readonly List<IFirmwarePart> _parts;
        private readonly Dictionary<CultureInfo, string> _localizations;
        /// <summary>
        /// Kept apart from Description so SwitchCulture can return to the base text after a
        /// localized one.
        /// </summary>
        private string _defaultDescription;

        /// <summary>
        /// Configures if the package is locally available, means no internet connection is needed
        /// </summary>
        public bool LocallyAvailable { get; private set; }

        /// <summary>
        /// all firmware parts
        /// </summary>
        public IEnumerable<IFirmwarePart> Parts
        {
            get { return _parts; }
        }

        /// <summary>
        /// The type of firmware package
        /// </summary>
        public FirmwareType Type { get; private set; }
        
        /// <summary>
        /// The base path for the package, only available on local packages
        /// </summary>
        public string BasePath { get; private set; }

        /// <summary>
        /// The name of the package
        /// </summary>
        public string Name { get; private set; }

        /// <summary>
        /// The version of the package
        /// </summary>
        public Version Version { get; private set; }

        /// <summary>
        /// The description of the package, use SwitchCulture to switch cultures
        /// </summary>
        public string Description { get; private set; }

        /// <summary>
        /// The time the package was published
        /// </summary>
        public DateTime TimePublished { get; private set; }

        /// <summary>
        /// Switches the culture the Description is retrieved in
        /// 
        /// defaults to the base description
        /// </summary>
        /// <param name="info">Culture information to switch to, CultureInfo.LCID is used for main culture comparison, 
        /// if that fails uses CultureInfo.ThreeLetterWindowsLanguageName for a language only comparison</param>
        public void SwitchCulture(CultureInfo info)
        {
            // One pass collects three tiers: exact LCID, same Windows language, then ISO language
            // code. The last match in each tier wins, and an empty localized text counts as no
            // match.
            var lcidDescription = string.Empty;
            var languageDescription = string.Empty;
            var isoLanguageDescription = string.Empty;

            foreach (var locale in _localizations)
            {
                if (locale.Key.LCID == info.LCID)
                {
                    lcidDescription = locale.Value;
                }
                else if (locale.Key.ThreeLetterWindowsLanguageName.Equals(info.ThreeLetterWindowsLanguageName))
                {
                    languageDescription = locale.Value;
                }
                else if (locale.Key.TwoLetterISOLanguageName.EndsWith(info.TwoLetterISOLanguageName))
                {
                    isoLanguageDescription = locale.Value;
                }
            }

            if (!string.IsNullOrEmpty(lcidDescription))
            {
                Description = lcidDescription;
            }
            else if (!string.IsNullOrEmpty(languageDescription))
            {
                Description = languageDescription;
            }
            else if (!string.IsNullOrEmpty(isoLanguageDescription))
            {
                Description = isoLanguageDescription;
            }
            else
            {
                Description = _defaultDescription;
            }

            // Raised on every call, even when the text did not change.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs("Description"));
            }
        }
        
        /// <summary>
        /// The packages itself
        /// </summary>
        public IPackage Package { get; private set; }

        /// <summary>
        /// Initialize a web package
        /// </summary>
        /// <param name="package">the package</param>
        /// <param name="tempPath">the temp path of the package for reading the description</param>
        internal FirmwarePackage(IPackage package, string tempPath) : this()
        {
            // A web package has no BasePath and no parts. Its data comes from a temporary copy of
            // Description.xml.
            Package = package;

            ReadDescription(Path.Combine(tempPath, FirmwareValues.XML_FILE_NAME));

            LocallyAvailable = false;
        }

        /// <summary>
        /// Initialize a local package
        /// </summary>
        /// <param name="basePath">the directory where it's environment can be found</param>
        internal FirmwarePackage(string basePath) : this()
        {
            ReadDescription(Path.Combine(basePath, FirmwareValues.XML_FILE_NAME));

            // Stored as an absolute path so it does not depend on the current directory.
            BasePath = Path.GetFullPath(basePath);
            LocallyAvailable = true;
        }

        /// <summary>
        /// initialization of all lists
        /// </summary>
        private FirmwarePackage()
        {
            // The chained constructors run this first, so the collections exist before
            // ReadDescription or AddLocalization use them.
            _parts = new List<IFirmwarePart>();
            _localizations = new Dictionary<CultureInfo, string>();
        }

        /// <summary>
        /// Adds a localized descriptions
        /// </summary>
        /// <param name="info">the culture info</param>
        /// <param name="localizedXmlPath">the path to the xml file</param>
        internal void AddLocalization(CultureInfo info, string localizedXmlPath)
        {
            // Dictionary.Add throws when a second description arrives for the same culture.
            _localizations.Add(info, ReadLocalizedDescription(localizedXmlPath));
        }

        /// <summary>
        /// Adds a firmware part
        /// </summary>
        /// <param name="part">the part</param>
        internal void AddPart(IFirmwarePart part)
        {
            _parts.Add(part);
        }

        /// <summary>
        /// Reads the description file
        /// </summary>
        /// <param name="path">the path to the description file</param>        
        /// <exception cref="BadPackageException">
        /// if the package cannot be read/parsed or is in another wrong format, should not be catched, but rethrown if encountered in PackageExtractor
        /// </exception>
        private void ReadDescription(string path)
        {
            try
            {
                // DTD processing is prohibited, so a document with a DOCTYPE fails to parse
                // instead of having its entities expanded.
                using (XmlReader reader = new XmlTextReader(path) { DtdProcessing = DtdProcessing.Prohibit })
                {
                    while (reader.Read())
                    {
                        // Every FirmwarePackage element is applied, so with several elements the
                        // last one's attributes win. A missing attribute leaves the property at
                        // its default.
                        if (reader.NodeType == XmlNodeType.Element && reader.Name.Equals(FirmwareValues.ROOT_XML_NAME))
                        {
                            Name = reader.GetAttribute(FirmwareValues.NAME_XML_NAME);
                            Description = reader.GetAttribute(FirmwareValues.DESCRIPTION_XML_NAME);
                            _defaultDescription = Description;
                            string publishedTime = reader.GetAttribute(FirmwareValues.TIME_PUBLISHED_XML_NAME);
                            long timeLong;

                            // An absent or non-numeric time is skipped, leaving TimePublished at
                            // the DateTime default.
                            if (long.TryParse(publishedTime, out timeLong))
                            {
                                TimePublished = DateTime.FromFileTimeUtc(timeLong);
                            }
                            
                            string version = reader.GetAttribute(FirmwareValues.VERSION_XML_NAME);

                            if (version != null)
                            {
                                // A malformed version string throws here and ends up as
                                // BadPackageException.
                                Version = new Version(version);
                            }

                            string firmwareType = reader.GetAttribute(FirmwareValues.FIRMWARE_TYPE_XML_NAME);
                            FirmwareType type;

                            // An absent or unparsable type leaves Type at Unknown, the enum's zero
                            // value.
                            if (!string.IsNullOrEmpty(firmwareType) && Enum.TryParse(firmwareType, out type))
                            {
                                Type = type;
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                throw new BadPackageException("Bad Package", e);
            }
        }

        /// <summary>
        /// Reads the localized description file
        /// </summary>
        /// <param name="path">the path to the localization file</param>
        private string ReadLocalizedDescription(string path)
        {
            // Stays empty when no root element is found. GetAttribute gives null when the
            // attribute is missing.
            string description = string.Empty;
            try
            {
                using (XmlReader reader = new XmlTextReader(path) { DtdProcessing = DtdProcessing.Prohibit })
                {
                    while (reader.Read())
                    {
                        if (reader.NodeType == XmlNodeType.Element && reader.Name.Equals(FirmwareValues.ROOT_XML_NAME))
                        {
                            description = reader.GetAttribute(FirmwareValues.DESCRIPTION_XML_NAME);

                        }
                    }
                }
            }
            catch
            {
                throw new BadPackageException("Bad Package");
            }
            

            return description;
        }

        /// <summary>
        /// Represents a method that handles the PropertyChanged event, used to call back the UI after description language changes
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
    }
}
