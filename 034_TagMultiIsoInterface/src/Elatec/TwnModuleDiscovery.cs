/*
 * Finds the serial ports of attached TWN3 and TWN4 readers by reading the Windows registry under
 * HKLM. FindPorts reads the Count value of the usbser driver's enumeration key and reads each
 * numbered entry as a device instance path. It keeps only entries whose upper-cased path starts
 * with the identifier of a requested type, then reads that device's PortName. All registry reads
 * go through IRegistryAccess: the internal constructor accepts any implementation, and the public
 * constructor supplies RegistryAccess.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.AccessControl;
using Microsoft.Win32;

namespace Tag.MultiIsoInterface.Elatec
{
    public interface ITwnModuleDiscovery
    {
        ElatecTwnTagWriterDeviceType SupportedTwnTypes { get; }

        IModuleDiscovery[] FindPorts();
    }

    public interface IRegistryAccess
    {
        string RegHKLMQuerySZ(string SubKey, string ValueName);

        long RegHKLMQueryDWORD(string SubKey, string ValueName);        
    }

    public class TwnModuleDiscovery : ITwnModuleDiscovery
    {
        private const string RegistryUsbSerialDevices = "SYSTEM\\CurrentControlSet\\Services\\usbser\\Enum";
        /// <summary>
        /// Compared against the upper-cased instance path, so these prefixes must stay upper case
        /// to match.
        /// </summary>
        private const string RegistryTWN3Identifier = @"USB\VID_09D8&PID_0320\";
        private const string RegistryTWN4Identifier = @"USB\VID_09D8&PID_0420\";
        /// <summary>
        /// {0} receives the instance path read from the enumeration list, producing that device's
        /// own key.
        /// </summary>
        private const string RegistryTwnDeviceParameterTemplate = @"SYSTEM\CurrentControlSet\Enum\{0}\Device Parameters";

        /// <summary>
        /// Set once by the constructor; every registry read made during discovery goes through it.
        /// </summary>
        private IRegistryAccess _registryAccess;

        public TwnModuleDiscovery(ElatecTwnTagWriterDeviceType twnTypes)
            : this(twnTypes, new RegistryAccess())
        {
        }

        internal TwnModuleDiscovery(ElatecTwnTagWriterDeviceType twnTypes, IRegistryAccess registryAccess)
        {
            SupportedTwnTypes = twnTypes;
            _registryAccess = registryAccess;
        }

        public ElatecTwnTagWriterDeviceType SupportedTwnTypes { get; private set; }

        public IModuleDiscovery[] FindPorts()
        {
            // Returns an empty array when Count reads as zero or no entry matches a requested
            // type.
            var foundPorts = GetDiscoveredDevicesFromRegistry().ToArray();
            return foundPorts;
        }

        private List<ModuleDiscovery> GetDiscoveredDevicesFromRegistry()
        {
            // Using RegistryAccess, a missing enumeration key gives 0, so the loop runs zero
            // times.
            var devicesRegistered = _registryAccess.RegHKLMQueryDWORD(RegistryUsbSerialDevices, @"Count");
            var foundDevices = new List<ModuleDiscovery>();
            for (var i = 0; i < devicesRegistered; i++)
            {
                // Entries are named by their index as decimal text, such as "0", "1" and so on.
                var deviceInfo = _registryAccess.RegHKLMQuerySZ(RegistryUsbSerialDevices, i.ToString());
                var deviceInfoKey = string.Format(RegistryTwnDeviceParameterTemplate, deviceInfo);
                ElatecTwnTagWriterDeviceType twnType;
                // TWN4 is tested first, so with both flags requested, a path matching TWN4 is
                // reported as TWN4. Only otherwise is it tested against TWN3, and paths matching
                // neither requested type are skipped.
                if (SupportedTwnTypes.HasFlag(ElatecTwnTagWriterDeviceType.TWN4) &&
                    (deviceInfo.ToUpper().StartsWith(RegistryTWN4Identifier)))
                {
                    twnType = ElatecTwnTagWriterDeviceType.TWN4;
                }
                else if(SupportedTwnTypes.HasFlag(ElatecTwnTagWriterDeviceType.TWN3) &&
                        (deviceInfo.ToUpper().StartsWith(RegistryTWN3Identifier)))
                {
                    twnType = ElatecTwnTagWriterDeviceType.TWN3;
                }
                else
                    continue;

                // Reads the port name from the device's Device Parameters key; RegistryAccess
                // returns an empty string when that key or value is missing.
                var port = _registryAccess.RegHKLMQuerySZ(deviceInfoKey, @"PortName");
                foundDevices.Add(new ModuleDiscovery(twnType, port));
            }
            return foundDevices;
        }

    }

    public class RegistryAccess : IRegistryAccess
    {
        public string RegHKLMQuerySZ(string SubKey, string ValueName)
        {
            // Opens the key read-only with ExecuteKey rights, and using disposes it. An absent key
            // gives null, which the null-conditional calls below handle.
            using (var registryKey = Registry.LocalMachine.OpenSubKey(SubKey, RegistryKeyPermissionCheck.ReadSubTree,
                    RegistryRights.ExecuteKey))
            {
                var keyValue = Convert.ToString(registryKey?.GetValue(ValueName));
                // GetValueKind is reached only after a non-empty value was read, so a missing key
                // or value yields string.Empty. Values of a kind other than String, such as
                // ExpandString, also yield empty.
                if (!string.IsNullOrEmpty(keyValue) && registryKey?.GetValueKind(ValueName) == RegistryValueKind.String)
                    return keyValue;

                return string.Empty;
            }
        }

        public long RegHKLMQueryDWORD(string SubKey, string ValueName)
        {
            using (var registryKey = Registry.LocalMachine.OpenSubKey(SubKey, RegistryKeyPermissionCheck.ReadSubTree,
                    RegistryRights.ExecuteKey))
            {
                // A missing key gives 0, and any value kind other than DWord also gives 0.
                if (registryKey?.GetValueKind(ValueName) == RegistryValueKind.DWord)
                    return Convert.ToInt32(registryKey.GetValue(ValueName));

                return 0;
            }
        }        
    }
}
