/*
 * Tracks the AlphaBase devices attached to this machine and owns the local telemetry handler. The
 * constructor registers message types with the shared serializer, builds the telemetry and wires
 * three buses. Discovery messages on the AlphaBase endpoint create or remove AlphaBase instances
 * and connect them to or disconnect them from telemetry, and requests for available base stations
 * are answered from that list. Telemetry traffic is relayed between the global Telemetry endpoint
 * and the telemetry's attached queue. Additions, removals and the available-stations reply lock
 * the manager instance.
 */
using Elronex.AlphaService.Contracts;
using Elronex.AlphaService.Database;
using Elronex.AlphaService.Telemetry;
using Elronex.AlphaService.Telemetry.Devices;
using Elronex.AlphaService.Telemetry.Devices.BaseStations;
using Elronex.AlphaService.Telemetry.Helper;
using Elronex.AlphaService.Telemetry.Messages;
using Elronex.Device.AlphaBase;
using Elronex.Library;
using Elronex.Library.Extensions;
using Elronex.ServiceBus;
using Elronex.AlphaService.Messages;
using Elronex.AlphaService.Messages.Internal;
using Elronex.Device.AlphaBase.Messages;
using NLog;
using Serializer = Elronex.AlphaService.Messages.Serializer;
using ServiceBusEndPointNames = Elronex.AlphaService.Contracts.ServiceBusEndPointNames;
using System;
using System.Linq;
using System.Reflection;

namespace Elronex.AlphaService.Addin.AlphaBase
{
    internal class AlphaBaseManager : IDisposable
    {
        static readonly Logger Logger = NLogManager.GetLogger(typeof(AlphaBaseManager));

        /// <summary>
        /// Telemetry endpoint bound to the telemetry's attached queue; the inner side of the relay
        /// set up in SetupServiceBus.
        /// </summary>
        IServiceBus _serviceBusTelemetryToGlobal;
        readonly IDisposableList<IAlphaBase> _alphaBases = new DisposableList<IAlphaBase>();
        ITelemetry _telemetry;
        bool _disposed;
        /// <summary>
        /// Field initializers run before the constructor body, so both buses exist when
        /// SetupServiceBus wires them.
        /// </summary>
        IServiceBus _serviceBus = ServiceLocator.Instance.Resolve<Contracts.IServiceBusFactory>().Create(ServiceBusEndPointNames.AlphaBase);
        /// <summary>
        /// Telemetry endpoint with no queue name: the outer side of the relay.
        /// </summary>
        IServiceBus _serviceBusGlobalToTelemetry = ServiceLocator.Instance.Resolve<Contracts.IServiceBusFactory>().Create(ServiceBusEndPointNames.Telemetry);

        public AlphaBaseManager()
        {
            Logger.Debug("Starting");

            // Message types from both assemblies are registered with the shared serializer before
            // telemetry and buses start carrying them.
            Serializer.Instance.AppendProtoBufsFromAssembly(typeof (AlphaBaseRawData).Assembly);
            Serializer.Instance.AppendProtoBufsFromAssembly(typeof(TelemetryHandler).Assembly);

            // Telemetry is built before the relay bus because that bus needs its
            // AttachedMessageQueueName.
            _telemetry = CreateTelemetry();

            _serviceBusTelemetryToGlobal = ServiceLocator.Instance.Resolve<Contracts.IServiceBusFactory>()
                                                         .Create(ServiceBusEndPointNames.Telemetry
                                                                    , _telemetry.ServiceBus.AttachedMessageQueueName);

            SetupServiceBus();
        }

        ~AlphaBaseManager()
        {
            Dispose(false);
        }

        public void Dispose()
        {
            this.Dispose(true);
        }

        /// <summary>
        /// Lists an already created device under the manager lock; unlike DeviceAdded it does not
        /// connect the device to telemetry.
        /// </summary>
        internal void AddDevice(IAlphaBase alphaBase)
        {
            lock (this)
            {
                _alphaBases.Add(alphaBase);
            }
            Logger.Info("New alphaBase added: {0}", alphaBase.SerialNumber);
        }

        /// <summary>
        /// Telemetry is keyed by this machine's MAC address string; this and the two methods below
        /// are virtual, so a subclass can override any of them.
        /// </summary>
        protected virtual ITelemetry CreateTelemetry()
        {
            var nodeInfo = CreateTelemetryNodeInfo();
            Logger.Info(string.Format("Node info: [type: {0} / name: {1} / version: {2} / versionSuffix: {3}]"
                    , nodeInfo.DeviceType
                    , nodeInfo.DeviceName
                    , nodeInfo.DeviceVersion
                    , nodeInfo.DeviceVersionSuffix));
            return new TelemetryHandler(Computer.MacAddress().ToString()
                    , new ServiceBusFactory(null)
                    , CreateTelemetryDatabaseShim()
                    , nodeInfo);
        }

        protected virtual ITelemetryDatabaseShim CreateTelemetryDatabaseShim()
        {
            return new TelemetryDatabaseShim(ServiceLocator.Instance.Resolve<ITelemetryIncident>());
        }

        protected virtual ITelemetryNodeInfo CreateTelemetryNodeInfo()
        {
            // DeviceVersionSuffix is not set here, though CreateTelemetry logs it.
            return new TelemetryNodeInfo
            {
                DeviceType = TelemetryNodeInfoDeviceType.Addin,
                DeviceName = System.Environment.MachineName,
                DeviceVersion = Assembly.GetEntryAssembly().GetName().Version,
            };
        }

        /// <summary>
        /// All steps run only on the first call; later calls return at once.
        /// </summary>
        void Dispose(bool disposing)
        {
            if (_disposed)
            {
                return;
            }

            if (!_disposed)
            {
                Logger.Debug("Disposing");
            }

            if (_telemetry != null)
            {
                // Logoff is broadcast on the AlphaBase bus while the buses and telemetry are still
                // alive.
                _telemetry.BroadcastLogoff(_serviceBus, false);
            }

            _serviceBusTelemetryToGlobal.SafeDispose();
            _serviceBusGlobalToTelemetry.SafeDispose();
            _telemetry.SafeDispose();
            _serviceBus.SafeDispose();

            if (!_disposed)
            {
                // Devices are disposed last, under a lock on the list itself.
                lock (_alphaBases)
                {
                    _alphaBases.Dispose();
                }
            }
            _disposed = true;
        }

        void SetupServiceBus()
        {
            // Discovery changes go to the handler of the same name; an
            // AvailableBaseStationsRequest is answered by Reply on this bus.
            _serviceBus
                .Subscribe<AlphaBaseDiscoveryStateChanged>(AlphaBaseDiscoveryStateChanged)
                .Subscribe<AvailableBaseStationsRequest>((args, message) =>
                {
                    _serviceBus.Reply(AvailableBaseStations(message));
                });

            // Relay: these message types arriving on the global Telemetry endpoint are passed to
            // the telemetry's queue, while only PeerRenameMachine and ITelemetryMessage are passed
            // back the other way below.
            _serviceBusGlobalToTelemetry
                .Subscribe<MessageNetworkingNodeNew>(_serviceBusTelemetryToGlobal)
                .Subscribe<MessageNetworkingNodeLost>(_serviceBusTelemetryToGlobal)
                .Subscribe<Networking.PeerRenameMachine>(_serviceBusTelemetryToGlobal)
                .Subscribe<ITelemetryMessage>(_serviceBusTelemetryToGlobal)
            .Subscribe<MessageSettingsChanged>(_serviceBusTelemetryToGlobal);

            _serviceBusTelemetryToGlobal
                .Subscribe<Networking.PeerRenameMachine>(_serviceBusGlobalToTelemetry)
            .Subscribe<ITelemetryMessage>(_serviceBusGlobalToTelemetry);
        }

        /// <summary>
        /// Chooses the factory overload by message subtype, then lists the device before connecting
        /// it, so it is already in the list while ConnectToTelemetry runs and stays there if that
        /// call throws.
        /// </summary>
        private void DeviceAdded(AlphaBaseDiscoveryStateChanged message)
        {
            IAlphaBase device;
            // The debug subtype is tested first and keeps the handle and passes its device; a
            // serial-port message passes its device with a zero handle; any other message uses the
            // handle alone.
            var debug = message as DebugAlphaBaseDiscoveryStateChanged;
            if (debug != null)
            {
                device = ServiceLocator.Instance.Resolve<IAlphaBaseFactory>().Create(message.SerialId, message.Index
                                            , message.Description, message.Handle, debug.Device);
            }
            else
            {
                var serialPort = message as SerialPortAlphaBaseDiscoveryStateChanged;
                if (serialPort != null)
                {
                    device = ServiceLocator.Instance.Resolve<IAlphaBaseFactory>().Create(message.SerialId, message.Index
                                                , message.Description, IntPtr.Zero, serialPort.Device);
                }
                else
                {
                    device = ServiceLocator.Instance.Resolve<IAlphaBaseFactory>().Create(message.SerialId, message.Index
                                                , message.Description, message.Handle);
                }
            }

            lock (this)
            {
                _alphaBases.Add(device);
            }
            Logger.Info("New alphaBase added: {0}", device.SerialNumber);
            device.ConnectToTelemetry(_telemetry);
        }

        /// <summary>
        /// Finds the first device whose serial equals the message's SerialId by ordinal,
        /// case-sensitive comparison; an unknown serial only logs a warning.
        /// </summary>
        private void DeviceRemoved(AlphaBaseDiscoveryStateChanged message)
        {
            IAlphaBase device;
            lock (this)
            {
                device = _alphaBases.FirstOrDefault(item => item.SerialNumber.Equals(message.SerialId));
                if (device == null)
                {
                    Logger.Warn("Cannot remove unknown alphaBase: {0}", message.SerialId);
                    return;
                }
                Logger.Info("Removing alphaBase: {0}", device.SerialNumber);

                // Removal and the telemetry disconnect happen under the lock; the device is
                // disposed after the lock is released.
                _alphaBases.Remove(device);

                device.DisconnectFromTelemetry(_telemetry);
            }
            device.Dispose();
        }

        /// <summary>
        /// Erected adds a device and Removed removes one; any other state throws
        /// ArgumentOutOfRangeException for DeviceState.
        /// </summary>
        private void AlphaBaseDiscoveryStateChanged(IMessageArgs args, AlphaBaseDiscoveryStateChanged message)
        {
            switch (message.DeviceState)
            {
                case DiscoveryState.Erected:
                    DeviceAdded(message);
                    break;

                case DiscoveryState.Removed:
                    DeviceRemoved(message);
                    break;

                default:
                    throw new ArgumentOutOfRangeException("DeviceState");
            }
        }

        /// <summary>
        /// Reports only local stations whose Id belongs to a device in the manager's list; a
        /// station created by AlphaBase.ConnectToTelemetry carries that AlphaBase's Id. Takes the
        /// manager lock first, then the telemetry read lock.
        /// </summary>
        private AvailableBaseStationsResponse AvailableBaseStations(AvailableBaseStationsRequest request)
        {
            var response = new AvailableBaseStationsResponse();
            lock (this)
            {
                using (_telemetry.ReadLock.Acquire())
                {
                    var ids = _alphaBases.Select(device => device.Id).ToList();
                    var baseStations = _telemetry.LocalNode.BaseStations.OfType<Telemetry.Devices.BaseStations.IAlphaBase>().Where(device => ids.Contains(device.Id));
                    // A station with no firmware version reports major and minor as 0; power and
                    // type id are sent as their integer values.
                    response.devices.AddRange(baseStations.Select(device => new AvailableBaseStationsResponse.BaseStationDevice
                    {
                        guid = device.Id.ToByteArray(),
                        device_type = AvailableBaseStationsResponse.BaseStationType.alpha_base,
                        name = device.Name,
                        serial_number = device.SerialNumber,
                        usb_serial_number = device.UsbSerialNumber,
                        firmware_version_major = device.FirmwareVersion == null ? 0 : device.FirmwareVersion.Major,
                        firmware_version_minor = device.FirmwareVersion == null ? 0 : device.FirmwareVersion.Minor,
                        is_power_lost = device.IsPowerLost,
                        power = (int)device.Power,
                        type_id = (int)device.DeviceTypeId
                    }));
                }
            }

            return response;
        }
    }
}
