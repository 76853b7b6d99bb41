/*
 * Keeps a process-wide list of detector descriptions read once from an XML resource embedded in
 * the assembly, and answers lookups against it. The static constructor enumerates
 * LoadDetectorManifest into Detectors, so every other member sees the same list, filled before
 * first use. LoadDetector matches a SupportedDevice by model name and falls back to the DEFALT
 * entry. Its revision overload returns a shallow copy of that entry, and the remaining members
 * test names and header bytes against the list.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Xml;

namespace Elronex.Detector
{
    public static class DetectorMeta
    {
        static readonly List<GasDetector> Detectors;

        static DetectorMeta()
        {
            Detectors = new List<GasDetector>();
            var manifest = LoadDetectorManifest();
            Detectors.AddRange(manifest);
        }

        public static GasDetector LoadDetector(SupportedDevice model)
        {
            // The list is scanned once. An exact model-name match returns at once; otherwise the
            // last DEFALT entry seen is returned, or null when neither is present.
            GasDetector retval = null;
            foreach (var detector in Detectors)
            {
                if (detector.ModelName.Equals(SupportedDeviceUtility.GetModelName(model)))
                    return detector;
                if (detector.ModelName.Equals(ModelNames.Default))
                    retval = detector;
            }
            return retval;
        }

        public static GasDetector LoadDetector(SupportedDevice model, Decimal revision)
        {
            var retval = LoadDetector(model);
            if (retval != null)
            {
                // MemberwiseClone is protected, so it is reached by reflection to get a shallow
                // copy; setting FirmwareRevision on the copy leaves the shared entry in Detectors
                // unchanged.
                retval = (GasDetector)typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(retval, null);
                retval.FirmwareRevision = revision;
                return retval;
            }
            return null;
        }
        static System.IO.Stream GetResourceStream(string resourceFile)
        {
            Assembly assem; 
            assem= Assembly.GetExecutingAssembly(); 
            return assem.GetManifestResourceStream(resourceFile); 

        }

        /// <summary>
        /// This is an iterator, so the resource opens when enumeration starts and closes when it
        /// ends.
        /// </summary>
        public static IEnumerable<GasDetector> LoadDetectorManifest()
        {
            const String deviceConfig = "Elronex.Link.Elronex.Detector.devices.xml";
            using (var stream = GetResourceStream(deviceConfig))
            {
                using (var reader = new XmlTextReader(stream))
                {
                    // Stops the reader from resolving external resources such as DTDs while the
                    // document loads.
                    reader.XmlResolver = null;
                    var configXml = new XmlDocument();
                    configXml.Load(reader);
                    var nodeList = configXml.SelectNodes("//Devices//Device");
                    if (nodeList != null)
                    {
                        foreach (XmlNode node in nodeList)
                        {
                            // Names outside the ModelNames constants are logged and skipped rather
                            // than failing the whole load.
                            if (SupportedDeviceUtility.IsDefined(node.Attributes["name"].Value))
                            {
                                // A missing attribute throws NullReferenceException and a bad
                                // value throws from Parse, with maxRecords having to fit in 0–255;
                                // raised inside the static constructor, either surfaces as
                                // TypeInitializationException.
                                yield return new GasDetector(node.Attributes["name"].Value,
                                    node.Attributes["friendlyName"].Value,
                                    node.Attributes["id"].Value,
                                    Byte.Parse(node.Attributes["maxRecords"].Value),
                                    Boolean.Parse(node.Attributes["supportsPeriodic"].Value),
                                    Int32.Parse(node.Attributes["portLatency"].Value));
                            }
                            else
                            {
                                Elronex.Trace.Logger.WriteLine("Unknown device in definition file... " + node.Attributes["name"].Value);
                            }
                        }
                    }
                }
            }
        }

        public static IEnumerable<GasDetector> AllDetectors()
        {
            return Detectors;
        }

        public static Boolean IsValidHeader(Byte header)
        {
            var retVal = false;
            foreach (var detector in Detectors)
            {
                if (detector.InstrumentHeader == header)
                {
                    retVal = true;
                }
            }
            return retVal;
        }

        /// <summary>
        /// Only the header bytes 0x46, 0x47 and 0x48 give true; the detector list is not consulted.
        /// </summary>
        public static Boolean Has32BitRecordField(Byte header)
        {
            if (header == 0x46)
                return true;
            if (header == 0x47)
                return true;
            if (header == 0x48)
                return true;
            return false;
        }

        public static Boolean IsDetectorNameAndHeader(String detectorName, Byte header)
        {
            return Detectors.Exists(d => d.InstrumentHeader == header && detectorName.Equals(d.ModelName));
        }

        public static Boolean IsDetectorName(String name)
        {
            return Detectors.Exists(d => d.ModelName.Equals(name));
        }
    }
}
