/*
 * Checks licence keys by searching every licence setting, and keeps licence data and the chosen
 * tag writer as string values under one HKEY_LOCAL_MACHINE subkey. IsLicenseValid tries every
 * licence type, region code and device-flag combination on the licence it is given until the key
 * check passes. FindDeprecatedLicenseFor repeats that search for each lower MaxVersion. Licence
 * data is written either directly through SetRegistryInfo or through RegisterLicense, which runs
 * an elevated copy of the program and turns its exit code into the return code.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Security;
using Microsoft.Win32;

namespace Elronex.Library.Licensing
{
    /// <summary>
    /// Exported as ILicensingService; its only fields are registry names, so all of its state lives
    /// in the registry.
    /// </summary>
    [Export(typeof(ILicensingService))]
    public class LicensingService : ILicensingService
    {
        #region Fields

        /// <summary>
        /// Subkey of HKEY_LOCAL_MACHINE that holds both the licence data value and the tag writer
        /// selection value.
        /// </summary>
        private string _registryPath = @"SOFTWARE\ELRONEX\A2";
        /// <summary>
        /// Name of the string value holding the serialized licence data, read by GetRegistryInfo
        /// and written by SetRegistryInfo.
        /// </summary>
        private string _registryKey = "{0A3F436B-01CF-4057-96FA-806E7B71496E}";
        /// <summary>
        /// Name of the string value holding a DeviceTypes name, written by SetTagWriterSelection
        /// and read by SelectedTagWriter.
        /// </summary>
        private string _registryTagWriterSelection = "TagWriterSelection";

        #endregion


        #region ILicensingService Members - Public Methods

        /// <summary>
        /// Sets each combination of licence type, region code and supported devices on license and
        /// asks it to check the key, so the cost is the product of the three counts. On true the
        /// argument is left holding the matching combination; on false it holds the last one tried.
        /// </summary>
        public bool IsLicenseValid(
            IAlphaControlLicense license,
            string key)
        {
            foreach (LicenseTypes licenseType in Enum.GetValues(typeof(LicenseTypes)).Cast<LicenseTypes>()) {
                foreach (Regioncodes regioncode in Enum.GetValues(typeof(Regioncodes)).Cast<Regioncodes>()) {
                    // An array with one default element removes the enum's zero value from the
                    // device combinations.
                    foreach (DeviceTypes supportedDevices in GetSupportedDeviceTypeCombinations(new DeviceTypes[1]))
                    {
                        license.LicenseType = licenseType;
                        license.Regioncode = regioncode;
                        license.SupportedDevices = supportedDevices;
                        if (license.IsLicenseKeyValid(key)) {
                            return true;
                        }
                    }                    
                }
            }

            return false;
        }

        public Version FindDeprecatedLicenseFor(
            IAlphaControlLicense license,
            string key)
        {
            // The search runs on a separate License filled by CopyFrom, so the MaxVersion changes
            // and the settings made by IsLicenseValid go to that object, not to the argument.
            var deprecatedLicense = new License();
            deprecatedLicense.CopyFrom(license);

            for (int f = license.MaxVersion - 1; f >= 0; f--)
            {
                deprecatedLicense.MaxVersion = f;

                if (IsLicenseValid(
                    deprecatedLicense,
                    key)
                )
                {
                    return new Version(f, 0, 0, 0);
                }
            }

            return null;
        } // end FindDeprecatedLicenseFor method

        /// <summary>
        /// Returns null when the subkey or the value is missing; otherwise it parses the stored
        /// string into a new RegistryInfo. Any failure, including a value that is not a string, is
        /// rethrown as LicensingException with the original as the inner exception.
        /// </summary>
        public RegistryInfo GetRegistryInfo()
        {
            try
            {
                string data;
                using (RegistryKey localKey = Registry.LocalMachine.OpenSubKey(_registryPath))
                {
                    data = (localKey == null) ? null : (string)localKey.GetValue(_registryKey);
                }

                if (data == null)
                {
                    return null;
                }
                else
                {
                    var registryInfo = new RegistryInfo();
                    registryInfo.GetLicensingFromRegistryData(data);
                    return registryInfo;
                }
            }
            catch (Exception x)
            {
                throw new LicensingException(
                    x.Message,
                    x
                );
            }

        } // end GetRegistryInfo method

        /// <summary>
        /// Starts the entry program again with "register" and the serialized data as arguments,
        /// using the runas verb to request elevation, and blocks until that process exits. A
        /// defined exit code maps to its member, for example 100 becomes
        /// SerialAlreadyInUseByOtherComputer; an undefined code such as 42 becomes Exception.
        /// </summary>
        public LicensingRegistryInfoReturnCode RegisterLicense(RegistryInfo registryInfo)
        {
            Process p = Process.Start(
                new ProcessStartInfo
                {
                    UseShellExecute = true,
                    WorkingDirectory = Environment.CurrentDirectory,
                    FileName = Assembly.GetEntryAssembly().Location,
                    Arguments = "register " + registryInfo.GenerateRegistryData(),
                    Verb = "runas"
                }
            );

            // Await for the process to complete
            p.WaitForExit();

            var result = p.ExitCode;

            if (!Enum.IsDefined(typeof(LicensingRegistryInfoReturnCode), result))
            {
                return LicensingRegistryInfoReturnCode.Exception;
            }
            else
            {
                return (LicensingRegistryInfoReturnCode)result;
            }
        }

        /// <summary>
        /// Serializes with GenerateRegistryData and stores through the string overload, so both
        /// overloads return the same codes.
        /// </summary>
        public LicensingRegistryInfoReturnCode SetRegistryInfo(RegistryInfo registryInfo)
        {
            return SetRegistryInfo(registryInfo.GenerateRegistryData());
        } // end SetRegistryInfo method

        /// <summary>
        /// Creates the subkey if it is missing and stores the string. Each caught exception type
        /// maps to the code of the same name: a null string makes SetValue throw
        /// ArgumentNullException, which returns 3. Any other exception type reaches the caller.
        /// </summary>
        public LicensingRegistryInfoReturnCode SetRegistryInfo(string registryInfo)
        {
            try
            {
                using (RegistryKey localKey = Registry.LocalMachine.CreateSubKey(_registryPath))
                {
                    localKey.SetValue(
                        _registryKey,
                        registryInfo,
                        RegistryValueKind.String
                    );
                }

                return LicensingRegistryInfoReturnCode.Succeeded;
            }
            catch (ArgumentNullException)
            {
                return LicensingRegistryInfoReturnCode.ArgumentNullException;
            }
            catch (SecurityException)
            {
                return LicensingRegistryInfoReturnCode.SecurityException;
            }
            catch (ObjectDisposedException)
            {
                return LicensingRegistryInfoReturnCode.ObjectDisposedException;
            }
            catch (UnauthorizedAccessException)
            {
                return LicensingRegistryInfoReturnCode.UnauthorizedAccessException;
            }
            catch (System.IO.IOException)
            {
                return LicensingRegistryInfoReturnCode.IOException;
            }
            catch (NullReferenceException)
            {
                return LicensingRegistryInfoReturnCode.NullReferenceException;
            }
        }

        /// <summary>
        /// Stores the tag writer chosen for this machine (a DeviceTypes name); the service reads it
        /// at start.
        /// </summary>
        public LicensingRegistryInfoReturnCode SetTagWriterSelection(string selection)
        {
            // Text that Enum.TryParse cannot read as a DeviceTypes returns InvalidParameters
            // without touching the registry.
            if (!Enum.TryParse(selection, out DeviceTypes _))
            {
                return LicensingRegistryInfoReturnCode.InvalidParameters;
            }

            // Unlike SetRegistryInfo, registry failures here come out as exceptions instead of
            // return codes.
            using (RegistryKey localKey = Registry.LocalMachine.CreateSubKey(_registryPath))
            {
                localKey.SetValue(_registryTagWriterSelection, selection, RegistryValueKind.String);
            }

            return LicensingRegistryInfoReturnCode.Succeeded;
        }

        /// <summary>
        /// The stored selection if the licence covers it; with no usable selection, the one tag
        /// writer the licence covers, else Unknown.
        /// </summary>
        public DeviceTypes SelectedTagWriter(IAlphaControlLicense license)
        {
            // Licence coverage is worked out before the stored value is read and does not depend
            // on it.
            var g1 = CanStartG1(license);
            var slsAndM1 = CanStartSls(license);

            DeviceTypes selection;
            // A missing subkey, a missing or unparsable value, or any read failure gives Unknown,
            // which leaves the choice to the fallback below.
            try
            {
                using (RegistryKey localKey = Registry.LocalMachine.OpenSubKey(_registryPath))
                {
                    if (localKey == null || !Enum.TryParse((string)localKey.GetValue(_registryTagWriterSelection), out selection))
                    {
                        selection = DeviceTypes.Unknown;
                    }
                }
            }
            catch (Exception)
            {
                selection = DeviceTypes.Unknown;
            }

            // A stored choice counts only if the licence covers that writer; for example, a stored
            // SlsAndM1TagWriter with only G1 licensed is passed over.
            if ((selection == DeviceTypes.G1TagWriter && g1) || (selection == DeviceTypes.SlsAndM1TagWriter && slsAndM1))
            {
                return selection;
            }

            // If exactly one writer is licensed, that writer is picked, so the example above gives
            // G1TagWriter; with both or neither licensed and no usable stored choice, the result
            // is Unknown.
            if (g1 != slsAndM1)
            {
                return g1 ? DeviceTypes.G1TagWriter : DeviceTypes.SlsAndM1TagWriter;
            }

            return DeviceTypes.Unknown;
        }

        public bool CanStartG1(IAlphaControlLicense license)
        {
            return IsLicensed(license, DeviceTypes.G1);
        }

        public bool CanStartSls(IAlphaControlLicense license)
        {
            return SlsAndM1Licensed(license) != SlsAndM1Combinations.None;
        }

        /// <summary>
        /// Tests Sls and M1 separately and folds the two results into one value; for example, Sls
        /// licensed without M1 gives SlsOnly.
        /// </summary>
        public static SlsAndM1Combinations SlsAndM1Licensed(IAlphaControlLicense license)
        {
            var sls = IsLicensed(license, DeviceTypes.Sls);
            var m1 = IsLicensed(license, DeviceTypes.M1);

            return sls && m1 ? SlsAndM1Combinations.Both
                 : sls ? SlsAndM1Combinations.SlsOnly
                 : m1 ? SlsAndM1Combinations.M1Only
                 : SlsAndM1Combinations.None;
        }

        #endregion


        #region Methods
        /// <summary>
        /// A null or invalid licence gives false, and a null SupportedDevices counts as None before
        /// the flag test.
        /// </summary>
        private static bool IsLicensed(IAlphaControlLicense license, DeviceTypes deviceType)
        {
            return license != null
                && license.IsValid
                && license.SupportedDevices.GetValueOrDefault(DeviceTypes.None).HasFlag(deviceType);
        }

        /// <summary>
        /// Builds every OR of enum values not in deviceTypesToIgnore, recursing once for each
        /// remaining value with that value added both to the running combination and to the ignore
        /// list. With values A and B and a null start, A yields A and A|B, B yields B and B|A, and
        /// Distinct leaves A, A|B and B. The recursion visits every ordering of the values, so its
        /// work grows quickly with the enum's size.
        /// </summary>
        private IEnumerable<DeviceTypes> GetSupportedDeviceTypeCombinations(IEnumerable<DeviceTypes> deviceTypesToIgnore, DeviceTypes? deviceType = null)
        {
            var supportedDeviceTypes = new List<DeviceTypes>();

            // The running combination is part of the result, so partial combinations are returned
            // as well as full ones; the top call passes null and adds nothing here.
            if (deviceType != null)
            {
                // add starting supported device type
                supportedDeviceTypes.Add(deviceType.Value);
            }

            // pass identifier along each enum value (once: several names share a value)
            var elements = Enum.GetValues(typeof(DeviceTypes)).Cast<DeviceTypes>().Where<DeviceTypes>(d => !deviceTypesToIgnore.Contains(d)).Distinct().ToList<DeviceTypes>();
            foreach (var devType in elements)
            {
                var supportedDevice = deviceType == null ? (DeviceTypes?)devType : deviceType | devType;
                var devicesToIgnore = deviceTypesToIgnore.Concat(new DeviceTypes[] { devType });
                supportedDeviceTypes.AddRange(GetSupportedDeviceTypeCombinations(devicesToIgnore, supportedDevice));
            }

            // Different orderings produce the same OR value, so duplicates are removed here.
            return supportedDeviceTypes.Distinct();
        }

        #endregion
    } // end LicensingService class
} // end Licensing namespace
