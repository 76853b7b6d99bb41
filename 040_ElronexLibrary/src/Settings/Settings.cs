/*
 * Reads and writes the public properties marked with SettingAttribute on an arbitrary object,
 * using an XML file under the path config, node path, region, property name. The region comes from
 * the object's class, and the node path comes from the constructor. Read and Merge load the
 * document and push the XML values into the object by reflection. Write compares each property
 * with the file and with its declared default, adds, updates or removes nodes, and saves only when
 * something changed and the load succeeded. Loading can reuse an in-memory copy of the file for
 * RefreshIntervalInSec seconds. All loading, saving and invalidation take one static lock shared
 * by every instance.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Threading;
using System.Xml.Linq;
using Elronex.Library.Extensions;

namespace Elronex.Library.Settings
{
    /// <summary>
    /// Supported property types are bool, int, string, enums, IPAddress and IList of string, int or
    /// IPAddress; the read, write and compare helpers each handle these by type.
    /// </summary>
    public class Settings : ISettings
    {
        public Settings(string fileName)
            : this(fileName, null)
        {
        }

        public Settings(string fileName, string nameOfRootNode)
        {
            _fileName = fileName;

            // A null or blank root name keeps DefaultXmlNodePath, so the node path is never empty.
            if (!string.IsNullOrWhiteSpace(nameOfRootNode))
            {
                _xmlNodePath = nameOfRootNode;
            }
        }

        public string FileName
        {
            get
            {
                return _fileName;
            }
        }

        /// <summary>
        /// Fills every marked property, overwriting what the object held; compare Merge, which
        /// leaves properties absent from the file untouched.
        /// </summary>
        public T Read<T>(T settings)
        {
            XDocument xmlDoc = LoadFile(GetLoadFileName());
            string region = GetRegionName(settings);

			foreach (PropertyInfo prop in GetPropertiesWithSettingsAttribute(settings))
            {
                var propAttr = GetSettingsAttribute(prop);

                // The attribute's Name overrides the property name as the XML element name.
                var name = propAttr.Name ?? prop.Name;
                var value = NodeByPath(xmlDoc.Root, _xmlNodePath, region, name);
	            // A missing node, an empty node or a value that fails to convert all fall back to
	            // the default, because TrySetProperty logs and returns false instead of throwing.
	            if (value == null || value.IsEmpty || !TrySetProperty(settings, value, prop))
                {
                    if (propAttr.DefaultValue != null)
                    {
                        // The default is wrapped in a temporary element so it goes through the
                        // same conversion as file content, e.g. a default of 8080 for an int is
                        // parsed from the text "8080".
                        var propFromDefault = new XElement("default") { Value = propAttr.DefaultValue.ToString() };
                        // Called without the try wrapper, so a default that cannot be converted
                        // throws out of Read.
                        SetProperty(settings, propFromDefault, prop);
                    }
                    else
                    {
                        // With no default, bool becomes false, int 0, string empty, IPAddress null
                        // and lists empty.
                        SetProperty(settings, null, prop);
                    }
                }
            }


            return settings;
        }

        /// <summary>
        /// Uses the class attribute's Name, or else the type name, and removes a trailing
        /// "Settings" in any case, e.g. a class named NetworkSettings maps to the region "Network".
        /// </summary>
        private static string GetRegionName(object settings)
        {
            var attr = settings.GetType().GetCustomAttributes(typeof(SettingAttribute), true).FirstOrDefault() as SettingAttribute;
            var settingsName = attr != null ? (attr.Name ?? settings.GetType().Name) : settings.GetType().Name;
            const string suffix = "Settings";

            return settingsName.EndsWith(suffix, StringComparison.OrdinalIgnoreCase)
                    ? settingsName.Substring(0, settingsName.Length - suffix.Length)
                    : settingsName;
        }

        /// <summary>
        /// Updates only properties that have a non-empty node in the file; conversion failures are
        /// logged and the current value is kept.
        /// </summary>
        public T Merge<T>(T settings)
        {
            XDocument xmlDoc = LoadFile(GetLoadFileName());

            string region = GetRegionName(settings);

            foreach (PropertyInfo prop in GetPropertiesWithSettingsAttribute(settings))
            {
            	var propertyName = GetSettingsAttribute(prop).Name ?? prop.Name;

                var propFromFile = NodeByPath(xmlDoc.Root, _xmlNodePath, region, propertyName);
                if (propFromFile != null && !propFromFile.IsEmpty)
                {
                    TrySetProperty(settings, propFromFile, prop);
                }
            }

            return settings;
        }

        public void Write(object settings)
        {
            Logger.Debug("Write settings");

            // The static lock is reentrant, so LoadFile and SaveToFile taking it again on this
            // thread do not block.
            lock (Lock)
            {
                XDocument xmlDoc = LoadFile(GetSaveFileName());
                var settingsChanged = false;

                string region = GetRegionName(settings);
                foreach (PropertyInfo prop in GetPropertiesWithSettingsAttribute(settings))
                {
                    var propAttr = GetSettingsAttribute(prop);

                    var name = propAttr.Name ?? prop.Name;

                    var propFromFile = NodeByPath(xmlDoc.Root, _xmlNodePath, region, name);
                    if (SetValue(settings, xmlDoc, name, propAttr, propFromFile, prop))
                    {
                        settingsChanged = true;
                    }
                }

                // After a failed load the document is only the empty skeleton, so saving it would
                // overwrite the real file with partial content.
                if (settingsChanged && !_loadFailed)
                {
                    SaveToFile(xmlDoc, GetSaveFileName());
                }
            }
        }

        /// <summary>
        /// Dropping the buffer and resetting the reload time forces the next LoadFile to read from
        /// disk.
        /// </summary>
        public void Invalidate()
        {
            lock (Lock)
            {
                TypeExtensions.SafeDispose(ref _buffer);
                _lastReloadTime = DateTime.MinValue;                
            }
        }

        /// <summary>
        /// Save and load names are separate virtual hooks, so a derived class can read one file and
        /// write another.
        /// </summary>
        protected virtual string GetSaveFileName()
        {
            return _fileName;
        }

        protected virtual string GetLoadFileName()
        {
            return _fileName;
        }

        /// <summary>
        /// Returns true when the document was changed, which tells Write to save it.
        /// </summary>
        private bool SetValue(object settings, XDocument xmlDoc, string nodeName, SettingAttribute attribute, XElement nodeForProperty, PropertyInfo propertyInfo)
        {
            if (nodeForProperty != null && !nodeForProperty.IsEmpty) // value in xml exists -> update or delete
            {
                // A property set back to its declared default has its node removed, so the file
                // keeps only non-default values.
                if ((attribute.DefaultValue != null) && IsDefaultValue(settings, attribute.DefaultValue.ToString(), propertyInfo))
                {
                    nodeForProperty.Remove();
                    return true;
                }

                // Only a changed value is rewritten, which keeps Write from saving when nothing
                // changed.
                if (!IsValueEqual(nodeForProperty.Value, propertyInfo.GetValue(settings, null)))
                {
                    // The node is kept and its content replaced, so its position and attributes in
                    // the file stay as they were.
                    nodeForProperty.RemoveNodes();
                    var newNode = GenerateElement(nodeName, settings, propertyInfo);
                    if (newNode.HasElements)
                    {
                        nodeForProperty.Add(newNode.Descendants());
                    }
                    else
                    {
                        nodeForProperty.Value = newNode.Value;                        
                    }
                    
                    return true;
                }
            }
            else // there is no value in xml, let's create one if it's not a default value
            {
                // With no declared default the property is compared with an empty string, e.g. a
                // null or empty string property is not written but an int of 0 is, since "0"
                // differs from "".
                if (!IsDefaultValue(settings, attribute.DefaultValue == null ? string.Empty : attribute.DefaultValue.ToString(), propertyInfo))
                {
                    var parent = NodeByPath(xmlDoc.Root, _xmlNodePath, GetRegionName(settings));
                    // The region element may not exist yet. It is then created under the root path
                    // node, which is itself created as nested elements when it is missing.
                    if (parent == null)
                    {                    
                        parent = NodeByPath(xmlDoc.Root, _xmlNodePath);
                        if (parent == null)
                        {
                            parent = xmlDoc.Root;
                            // Each dot-separated part of the node path becomes a nested element,
                            // e.g. "Devices.Line" creates Devices and then Line inside it.
                            foreach (var part in _xmlNodePath.Split('.'))
                            {
                                var child = parent.Element(part);
                                if (child == null)
                                {
                                    child = new XElement(part);
                                    parent.Add(child);
                                }
                                parent = child;
                            }
                        }
                        var nodeGenerated = GenerateElement(nodeName, settings, propertyInfo);
                        var nodeRegion = new XElement(GetRegionName(settings), nodeGenerated);
                        parent.Add(nodeRegion);

                    }
                    else
                    {
                        parent.Add(GenerateElement(nodeName, settings, propertyInfo));
                    }
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// IP addresses equal to Any or Loopback are written as those names; list items each become
        /// a child element named "value", matching what SetProperty reads back.
        /// </summary>
        private static XElement GenerateElement(string nodeName, object settings, PropertyInfo propertyInfo)
        {
            var result = new XElement(nodeName);

            if (propertyInfo.PropertyType == typeof(IPAddress))
            {
                result.Value = FromIpAddress((IPAddress)propertyInfo.GetValue(settings, null));
            }
            else if (propertyInfo.PropertyType == typeof(IList<string>))
            {
                var list = (IList<string>)propertyInfo.GetValue(settings, null);
                foreach (var item in list)
                {
                    var element = new XElement("value") { Value = item };
                    result.Add(element);
                }
            }
            else if (propertyInfo.PropertyType == typeof(IList<int>))
            {
                var list = (IList<int>)propertyInfo.GetValue(settings, null);
                foreach (var item in list)
                {
                    var element = new XElement("value") { Value = item.ToString() };
                    result.Add(element);
                }
            }
            else if (propertyInfo.PropertyType == typeof(IList<IPAddress>))
            {
                var list = (IList<IPAddress>)propertyInfo.GetValue(settings, null);
                foreach (var item in list)
                {
                    var element = new XElement("value");
                    if (item.Equals(IPAddress.Any))
                    {
                        element.Value = "Any";
                    }
                    else if (item.Equals(IPAddress.Loopback))
                    {
                        element.Value = "Loopback";
                    }
                    else
                    {
                        element.Value = item.ToString();
                    }
                    result.Add(element);
                }
            }
            else
            {
                result.Value = propertyInfo.GetValue(settings, null).ToString();
            }
            return result;
        }

        /// <summary>
        /// Lists always count as different, and so does any type not listed here, such as an enum,
        /// so those properties are rewritten and mark the document changed on each Write.
        /// </summary>
        private static bool IsValueEqual(string oldValue, object newValue)
        {
            if (newValue is IList<string> || newValue is IList<int> || newValue is IList<IPAddress>)
            {
                return false;
            }

            if (newValue is bool)
            {
                if ((bool)newValue == ToBool(oldValue))
                {
                    return true;
                }
            }
            else if (newValue is IPAddress)
            {
                if (newValue.Equals(ToIpAddress(oldValue)))
                {
                    return true;
                }
            }
            else if (newValue is string)
            {
                if ((string)newValue == oldValue)
                {
                    return true;
                }
            }
            else if (newValue is int)
            {
                // Convert.ToInt32 of a non-numeric node text throws here, since this comparison is
                // not wrapped in a try.
                if ((int)newValue == Convert.ToInt32(oldValue))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// For bool the default text is read with ToBool, and a null IPAddress counts as default;
        /// for other scalar types the value's string form must equal the default text exactly.
        /// </summary>
        private static bool IsDefaultValue(object settings, string value, PropertyInfo propertyInfo)
        {
            var val = propertyInfo.GetValue(settings, null);

            if (propertyInfo.PropertyType == typeof(bool))
            {
                if ((bool)val == ToBool(value))
                {
                    return true;
                }
            }
            else if (propertyInfo.PropertyType == typeof(IPAddress))
            {
                if (val == null || val.Equals(ToIpAddress(value)))
                {
                    return true;
                }
            }
            else if ((propertyInfo.PropertyType != typeof(IList<string>)) &&
                     (propertyInfo.PropertyType != typeof(IList<int>)) &&
                     (propertyInfo.PropertyType != typeof(IList<IPAddress>))) // if it is one of the lists, than there is no default value to handle
            {
                if (Convert.ToString(val) == value)
                {
                    return true;
                }
            }

            return false;
        }

        private static IEnumerable<PropertyInfo> GetPropertiesWithSettingsAttribute(object settings)
        {
            // Includes inherited attributes and all public instance properties, so both the get
            // and set accessors must be usable for reflection.
            return settings.GetType().GetProperties().Where(property => property.GetCustomAttributes(typeof(SettingAttribute), true).Any());
        }

        private static SettingAttribute GetSettingsAttribute(PropertyInfo propertyInfo)
        {
            return (SettingAttribute)propertyInfo.GetCustomAttributes(typeof(SettingAttribute), true).First();
        }

        private static bool TrySetProperty(object settings, XElement value, PropertyInfo propertyInfo)
        {
            try
            {
                SetProperty(settings, value, propertyInfo);
            }
            catch (Exception e)
            {
                // Logs and returns false so the caller can fall back to the default instead of
                // aborting.
                Logger.Fatal(e, "Unable to load property {0}: {1}", propertyInfo.Name, e.Message);
                return false;
            }
            return true;
        }

        private static void SetProperty(object settings, XElement value, PropertyInfo propertyInfo)
        {
            // For a type not handled below, or an enum name with no match, newValue stays null
            // when assigned.
            object newValue = null;
            if (propertyInfo.PropertyType == typeof(bool))
            {
                newValue = value != null && ToBool(value.Value);                
            }
            else
            {
                if (propertyInfo.PropertyType == typeof(IPAddress))
                {
                    newValue = value == null ? null : ToIpAddress(value.Value);
                } 
                else if (propertyInfo.PropertyType.IsEnum)
                {
                    var names = Enum.GetNames(propertyInfo.PropertyType);
                    foreach (var name in names)
                    {
                        // Matches enum names ignoring case; numeric text such as "1" matches no
                        // name.
                        if (value != null && name.Equals(value.Value, StringComparison.OrdinalIgnoreCase))
                        {
                            newValue = Enum.Parse(propertyInfo.PropertyType, name, true);
                            break;
                        }
                    }
                }
                else if (propertyInfo.PropertyType == typeof(IList<string>))
                {
                    var tmpList = new List<string>();
                    if (value != null)
                    {
                        if (value.HasElements)
                        {
                            // Descendants searches all nesting levels, and only elements named
                            // "value" in any case are collected; an element with no children is
                            // read as one item.
                            foreach (var childProperty in value.Descendants())
                            {
                                if (childProperty.Name.LocalName.ToLower(CultureInfo.InvariantCulture) == "value")
                                {
                                    tmpList.Add(childProperty.Value);
                                }
                            }
                        }
                        else if (!string.IsNullOrEmpty(value.Value))
                        {
                            tmpList.Add(value.Value);
                        }
                    }
                    newValue = tmpList;
                }
                else if (propertyInfo.PropertyType == typeof(IList<int>))
                {
                    var tmpList = new List<int>();
                    if (value != null)
                    {
                        if (value.HasElements)
                        {
                            foreach (var childProperty in value.Descendants())
                            {
                                if (childProperty.Name.LocalName.ToLower(CultureInfo.InvariantCulture) == "value")
                                {
                                    tmpList.Add(Convert.ToInt32(childProperty.Value));
                                }
                            }
                        }
                        else
                        {
                            int tmp;
                            // Text that is not a number leaves the list empty rather than
                            // throwing, unlike the child-element path, where Convert.ToInt32
                            // throws.
                            if (!string.IsNullOrEmpty(value.Value) && int.TryParse(value.Value, out tmp))
                            {
                                tmpList.Add(tmp);
                            }
                        }
                    }
                    newValue = tmpList;
                }
                else if (propertyInfo.PropertyType == typeof(IList<IPAddress>))
                {
                    var tmpList = new List<IPAddress>();
                    if (value != null)
                    {
                        if (value.HasElements)
                        {
                            foreach (var childProperty in value.Descendants())
                            {
                                if (childProperty.Name.LocalName.ToLower(CultureInfo.InvariantCulture) == "value")
                                {
                                    tmpList.Add(ToIpAddress(childProperty.Value));
                                }
                            }
                        }
                        else if (!string.IsNullOrEmpty(value.Value))
                        {
                            tmpList.Add(ToIpAddress(value.Value));
                        }
                    }
                    newValue = tmpList;
                }
                else if (propertyInfo.PropertyType == typeof(string))
                {
                    newValue = Convert.ToString(value == null ? null : value.Value);
                }
                else if (propertyInfo.PropertyType == typeof(int))
                {
                    // A missing node gives 0; non-numeric text throws FormatException.
                    newValue = Convert.ToInt32(value == null ? 0 : Convert.ToInt32(value.Value));
                }
            }


            propertyInfo.SetValue(settings, newValue, null);
        }

        /// <summary>
        /// Accepts "true" or "false" in any case and otherwise any integer, nonzero meaning true,
        /// e.g. "1" gives true and "0" false; other text such as "yes" throws InvalidCastException.
        /// </summary>
        private static bool ToBool(string nodeValue)
        {
            // 0 is false, everything else is true
            if (nodeValue.Length == 0)
            {
                return false;
            }
            bool result;
            if (!bool.TryParse(nodeValue, out result))
            {
                int iValue;
                if (!int.TryParse(nodeValue, out iValue))
                {
                    throw new InvalidCastException(string.Format("cannot convert value '{0}' to bool", nodeValue));
                }
                result = (iValue != 0);
            }
            return result;
        }

        private static IPAddress ToIpAddress(string nodeValue)
        {
            IPAddress result;

            // Any text IPAddress.TryParse accepts is used as is; only then are the names Any,
            // Loopback and Localhost tried, ignoring case.
            if (!IPAddress.TryParse(nodeValue, out result))
            {
                switch (nodeValue.ToUpper(CultureInfo.InvariantCulture))
                {
                    case "ANY":
                        result = IPAddress.Any;
                        break;

                    case "LOOPBACK":
                    case "LOCALHOST":
                        result = IPAddress.Loopback;
                        break;
                    default:
                        throw new InvalidCastException(string.Format("cannot convert value '{0}' to IPAddress", nodeValue));
                }
            }

            return result;
        }

        /// <summary>
        /// The inverse of ToIpAddress for the two named addresses, so they round-trip as names
        /// instead of numeric text.
        /// </summary>
        private static string FromIpAddress(IPAddress ip)
        {
            if (ip.Equals(IPAddress.Any))
            {
                return "Any";
            }
            else if (ip.Equals(IPAddress.Loopback))
            {
                return "Loopback";
            }

            return ip.ToString();
        }

        /// <summary>
        /// Walks child elements one level per name and splits dotted names into further levels,
        /// e.g. (config, "root", "Network", "Port") reads config/root/Network/Port; it returns null
        /// as soon as a level is missing.
        /// </summary>
        private static XElement NodeByPath(XElement root, params string[] path)
        {
            var tmpRoot = root;
            foreach (var nodeName in path)
            {
                var splittedPath = nodeName.Split('.');
                if (splittedPath.Count() > 1)
                {
                    //path with dot divider (e.g Devices.Line )
                    tmpRoot = NodeByPath(tmpRoot, splittedPath);
                }
                else
                {
                    //normal node name - one sublevel
                    tmpRoot = tmpRoot.Element(nodeName);
                }

                if (tmpRoot == null)
                {
                    break;
                }
            }
            return tmpRoot;
        }

        private XDocument LoadFile(string fileName)
        {
            try
            {
                lock (Lock)
                {
                    // Reset on every load, so a single success clears an earlier failure before
                    // the next Write.
                    _loadFailed = false;
                    // With RefreshIntervalInSec of 10, loads within 10 seconds of the last disk
                    // read parse the cached bytes instead of opening the file.
                    if (RefreshIntervalInSec > 0 && _lastReloadTime.AddSeconds(RefreshIntervalInSec) > DateTime.Now && _buffer != null)
                    {
                        Logger.Debug("Loading settings from buffered stream: {0}", fileName);
                        _buffer.Seek(0, SeekOrigin.Begin);
                        return XDocument.Load(_buffer);
                    }
                    TypeExtensions.SafeDispose(ref _buffer);

                    if (File.Exists(fileName))
                    {
                        Logger.Debug("Load settings file {0}", fileName);
                        // Up to MAX_LOAD_RETRY_COUNT attempts are made, 10 ms apart; the last
                        // failure is rethrown to the outer catch, which marks the load as failed.
                        for (var retry = 0; retry <= MAX_LOAD_RETRY_COUNT;)
                        {
                            try
                            {
                                ++retry;
                                               
                                if (RefreshIntervalInSec > 0)
                                {
                                   // The file is copied into memory only when buffering is
                                   // enabled, so later loads can reuse the bytes without touching
                                   // the file.
                                   _buffer = new MemoryStream(File.ReadAllBytes(fileName));
                                    _buffer.Seek(0, SeekOrigin.Begin);
                                    _lastReloadTime = DateTime.Now;
                                    return XDocument.Load(_buffer);
                                }
                            
                                return XDocument.Load(fileName);
                            }
                            catch (Exception ex)
                            {
                                if (retry < MAX_LOAD_RETRY_COUNT)
                                {
                                    Logger.Fatal(ex, "Try {0} of {1}: Failed loading settings file {2}: {3}", retry, MAX_LOAD_RETRY_COUNT, fileName, ex.Message);
                                    Thread.Sleep(10);
                                }
                                else
                                {
                                    throw;                                    
                                }                                
                            }
                        }
                    }
                }
            }
            catch(Exception ex)
            {
                _loadFailed = true;
                Logger.Fatal(ex, "Failed loading settings file {0}: {1}", fileName, ex.Message);
            }

            // Reached when the file is missing or every attempt failed; only the failure case sets
            // _loadFailed, so a missing file can still be created by Write.
            Logger.Debug("Using default settings - Settings file not found: {0}", fileName);
            return LoadFromXml();
        }

        /// <summary>
        /// When fromXml is true the file is bypassed and the empty skeleton is returned.
        /// </summary>
        private XDocument LoadFile(string fileName, bool fromXml)
        {
            if (!fromXml)
            {
                return LoadFile(fileName);
            }

            return LoadFromXml();
        }

        protected virtual bool FromXml()
        {
            return false;
        }

        protected virtual XDocument LoadFromXml()
        {
            // The node path fills both placeholders, giving a config element that holds one empty
            // element named after the path.
            return XDocument.Parse(string.Format(EmptySkeletonPrefix + Environment.NewLine + EmptySkeletonSuffix, _xmlNodePath));
        }

        private void SaveToFile(XDocument xmlDocument, string fileName)
        {
            try
            {
                lock (Lock)
                {
                    xmlDocument.Save(fileName);
                    // Clears the cached bytes so the next load sees the saved content instead of
                    // the earlier copy.
                    Invalidate();
                }

                Logger.Debug("Settings file saved: {0}", fileName);
            }
            catch(Exception ex)
            {
                Logger.Fatal(ex, "Failed saving settings file {0}: {1}", fileName, ex.Message);
            }
        }

        /// <summary>
        /// The {0} placeholder in the prefix and suffix is filled with the node path by
        /// LoadFromXml.
        /// </summary>
        public static readonly string EmptySkeletonPrefix = 
            @"<?xml version=""1.0"" encoding=""utf-8"" standalone=""yes""?>" + Environment.NewLine + 
            @"<config>" + Environment.NewLine + 
            @"  <{0}>";

        public static readonly string EmptySkeletonSuffix = 
            "  </{0}>" + Environment.NewLine + 
            @"</config>";

        private const int MAX_LOAD_RETRY_COUNT = 5;

        private readonly string _fileName;
        /// <summary>
        /// Holds the last file content read while buffering is enabled; guarded by Lock and
        /// released by Invalidate.
        /// </summary>
        private Stream _buffer;
        private DateTime _lastReloadTime = DateTime.MinValue;
        private bool _loadFailed;

        private readonly string _xmlNodePath = DefaultXmlNodePath;

        /// <summary>
        /// Static, so it applies to every instance; zero or less turns buffering off and each load
        /// reads the file.
        /// </summary>
        public static int RefreshIntervalInSec = 0;

        public static readonly string DefaultXmlNodePath = "root";

        private static readonly NLog.Logger Logger = NLogManager.GetLogger(typeof(Settings));
        /// <summary>
        /// Shared by all instances, so loads and saves of different settings files are serialized
        /// against each other too.
        /// </summary>
        private static readonly object Lock = new object();
    }
}
