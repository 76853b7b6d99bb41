/*
 * Probes serial ports for TWN4 tag writers and keeps a list of accepted devices between calls.
 * Refresh takes ports from TwnModuleDiscovery and lets ConnectTWN4 open and vet each one into a
 * per-call list. It then compares that list with _knownDevices by port name, raising
 * DeviceStateChanged with New or Removed and updating the list. Removed devices are disposed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Elronex.Library;
using NLog;

namespace Elronex.Device.SLS.TagWriter
{

    public class Discovery
    {
        private static readonly Logger Logger = NLogManager.GetLogger(typeof(Discovery));

        /// <summary>
        /// Refresh stops probing once this many devices are collected in one pass. Later ports are
        /// not visited, so a known device on such a port counts as removed.
        /// </summary>
        private const int maxDevices = 2;
        private Tag.MultiIsoInterface.Elatec.ITwnModuleDiscovery _twnModuleDiscovery;
        private ITagWriterDeviceFactory _tagWriterDeviceFactory;
        /// <summary>
        /// Devices reported as New and not yet reported as Removed; the port name is the identity
        /// used in every comparison.
        /// </summary>
        private readonly List<DiscoveredTagWriter> _knownDevices = new List<DiscoveredTagWriter>();

        public Tag.MultiIsoInterface.Elatec.ITwnModuleDiscovery TwnModuleDiscovery
        {
            get
            {
                if (this._twnModuleDiscovery == null)
                {
                    this._twnModuleDiscovery = new Tag.MultiIsoInterface.Elatec.TwnModuleDiscovery(Tag.MultiIsoInterface.Elatec.ElatecTwnTagWriterDeviceType.TWN4);
                }
                return this._twnModuleDiscovery;
            }
            set
            {
                this._twnModuleDiscovery = value;
            }
        }

        public ITagWriterDeviceFactory TagWriterDeviceFactory
        {
            get
            {
                if (_tagWriterDeviceFactory == null)
                {
                    _tagWriterDeviceFactory = new TagWriterDeviceFactory();
                }

                return _tagWriterDeviceFactory;
            }
            set
            {
                _tagWriterDeviceFactory = value;
            }
        }

        /// <summary>
        /// Raised before the known list changes, so on Removed the handlers run before the device
        /// is disposed.
        /// </summary>
        public event DeviceStateChanged DeviceStateChanged;

        public void Refresh()
        {
            List<DiscoveredTagWriter> validDevices = new List<DiscoveredTagWriter>();

            foreach (var discoveredDevice in TwnModuleDiscovery.FindPorts())
            {
                try
                {
                    this.ConnectTWN4(discoveredDevice, validDevices);

                    if (validDevices.Count == maxDevices)
                    {
                        break;
                    }
                }
                catch (Exception ex)
                {
                    Logger.FatalException(string.Format("TagWriter discovery failed on port {0}: {1}", discoveredDevice.Port, ex.Message), ex);
                }
            }

            TraceDiscoveredDevices(validDevices);

            // New devices join _knownDevices before removals are computed. They are also in
            // validDevices, so they are never flagged as removed.
            ProcessNewDevices(GetNewDevices(validDevices));

            ProcessRemovedDevices(GetRemovedDevices(validDevices));
        }

        private void TraceDiscoveredDevices(IEnumerable<DiscoveredTagWriter> devices)
        {
            if (!Logger.IsTraceEnabled)
            {
                return;
            }

            List<DiscoveredTagWriter> foundDevices = devices.ToList();

            if (foundDevices.Any())
            {
                foreach (DiscoveredTagWriter tagWriter in foundDevices)
                {
                    Logger.Trace("TagWriter discovered (Port: {0} / Version: {1})", tagWriter.PortName, tagWriter.VersionString);
                }
            }
            else
            {
                Logger.Trace("no TagWriter devices discovered");
            }
        }

        /// <summary>
        /// Entries with a null Device are placeholders for already known ports, so they never come
        /// back as New. The query is lazy and reads _knownDevices when enumerated.
        /// </summary>
        private IEnumerable<DiscoveredTagWriter> GetNewDevices(IEnumerable<DiscoveredTagWriter> tagWriterDevices)
        {
            return tagWriterDevices.Where(d => d.Device != null).
                Where(device => !_knownDevices.Any(node => node.PortName.Equals(device.PortName)));
        }

        /// <summary>
        /// Placeholders keep known ports in validDevices, so a known device is reported removed
        /// only when its port was not confirmed in this pass.
        /// </summary>
        private IEnumerable<DiscoveredTagWriter> GetRemovedDevices(IEnumerable<DiscoveredTagWriter> tagWriterDevices)
        {
            return _knownDevices.Where(device =>
                    !tagWriterDevices.Any(node => node.PortName.Equals(device.PortName)));
        }

        private void ProcessNewDevices(IEnumerable<DiscoveredTagWriter> newDevices)
        {
            // ToList runs the lazy query before _knownDevices is modified below; otherwise the
            // list would change while it is being enumerated.
            foreach (DiscoveredTagWriter newDevice in newDevices.ToList())
            {
                Logger.Info("New TagWriter discovered (Port: {0} / Version: {1})", newDevice.PortName, newDevice.VersionString);

                DoChangeEvent(DiscoveryState.New, newDevice);

                _knownDevices.Add(newDevice);
            }
        }

        private void ProcessRemovedDevices(IEnumerable<DiscoveredTagWriter> removedDevices)
        {
            // The query enumerates _knownDevices directly, so it must be copied before Remove is
            // called.
            foreach (DiscoveredTagWriter removedDevice in removedDevices.ToList())
            {
                Logger.Info("TagWriter removed (Port: {0} / Version: {1})", removedDevice.PortName, removedDevice.VersionString);

                DoChangeEvent(DiscoveryState.Removed, removedDevice);

                _knownDevices.Remove(removedDevice);

                if (removedDevice.Device != null)
                {
                    try
                    {
                        removedDevice.Device.Dispose();
                    }
                    catch { }
                }
            }
        }

        private void DoChangeEvent(DiscoveryState state, DiscoveredTagWriter device)
        {
            if (DeviceStateChanged != null) { DeviceStateChanged(state, device); }
        }

        /// <summary>
        /// Accepts only a version with a dot at index 1 and at least four characters, strips the
        /// dots and compares the results as integers. For example, "1.05" gives 105 against 102 for
        /// "1.02" and passes, while "1.01" gives 101 and fails. Any parse failure returns false.
        /// </summary>
        private bool CompareVersionNumber(string Version, string minVersion)
        {
            if (Version.Length < 4)
                return false;

            if (minVersion.Substring(1, 1) != ".")
                return false;

            if (Version.Substring(1, 1) != ".")
                return false;

            int intVersion;
            if (!int.TryParse(Version.Replace(".", string.Empty), out intVersion))
                return false;

            int intMinVersion;
            if (!int.TryParse(minVersion.Replace(".", string.Empty), out intMinVersion))
                return false;

            if (intVersion < intMinVersion)
                return false;

            return true;
        }

        /// <summary>
        /// Adds an accepted, open device to validDevices, adds a deviceless placeholder for an
        /// already known port, or skips the port. A device that fails to open or fails the firmware
        /// checks is disposed and left out. An exception after opening disposes the device and is
        /// rethrown to Refresh, which logs it.
        /// </summary>
        private void ConnectTWN4(Tag.MultiIsoInterface.Elatec.IModuleDiscovery discoveredUsbDevice, List<DiscoveredTagWriter> validDevices)
        {
            DiscoveredTagWriter discoveredDevice = new DiscoveredTagWriter();

            discoveredDevice.PortName = discoveredUsbDevice.Port;

            if (discoveredDevice.PortName.Equals(string.Empty))
                return;

            //check for already known or already connected devices
            if (validDevices.Any(d => discoveredDevice.PortName.Equals(d.PortName)))
                return;

            // A known port is not reopened, because its device was left open by an earlier pass.
            // The placeholder without a Device only keeps the port from counting as removed.
            if (_knownDevices.Any(d => discoveredDevice.PortName.Equals(d.PortName)))
            {
                validDevices.Add(discoveredDevice);
                return;
            }

            var device = TagWriterDeviceFactory.GetDevice(discoveredDevice.PortName);
            discoveredDevice.Device = device;

            try
            {
                device.Open();
            }
            catch
            {
                device.Dispose();
                discoveredDevice.Device = null;
                return;
            }

            try
            {
            // 30 is the upper end of the range GetVersion accepts. On failure the text is empty,
            // and the length check below rejects it.
            discoveredDevice.VersionString = device.GetVersionString(30);

            Logger.Fatal("---   {0} DiscoveredTagWriter VersionString={1}", GetType().FullName, discoveredDevice.VersionString);

            // Check for TWN4 device
            if (discoveredDevice.VersionString.Length < 10)
            {
                device.Dispose();
                return;
            }

            // Each rejection below disposes the device and returns without adding it, so the port
            // is probed again on the next Refresh.
            if (!discoveredDevice.VersionString.StartsWith("TWN4"))
            {
                device.Dispose();
                return;
            }

            int index = discoveredDevice.VersionString.IndexOf("PRS");
            if (index == -1)
            {
                device.Dispose();
                return;
            }

            // The four characters after PRS must form a version of at least 1.02; for example,
            // "...PRS1.05..." yields "1.05". If fewer than four characters follow, Substring
            // throws and the outer catch handles it.
            if (!CompareVersionNumber(discoveredDevice.VersionString.Substring(index + 3, 4), "1.02"))
            {
                device.Dispose();
                return;
            }

            index = discoveredDevice.VersionString.IndexOf("CF");
            if (index == -1)
            {
                device.Dispose();
                return;
            }

            // The same test is applied to the four characters after the first CF, against 1.47.
            if (!CompareVersionNumber(discoveredDevice.VersionString.Substring(index + 2, 4), "1.47"))
            {
                device.Dispose();
                return;
            }

            Logger.Info("TWN4 connected     FW: " + discoveredDevice.VersionString);

            device.GPIOConfigure(1);
            device.GPIOConfigure(2);
            }
            catch
            {
                try
                {
                    device.Dispose();
                }
                catch { }
                throw;
            }

            validDevices.Add(discoveredDevice);
        }
    }
}
