/*
 * Represents one discovered AlphaBase device. It owns a device-side bus from the factory and a bus
 * named after its serial number. ConnectToTelemetry finds or creates the matching base station in
 * the telemetry's local node and bridges device messages to telemetry through a second bus. It
 * also attaches an observer. DisconnectFromTelemetry later either removes that station or marks it
 * as having lost its USB link, and Dispose releases the station, buses and observers.
 */
using Elronex.AlphaService.Contracts;
using Elronex.AlphaService.Database;
using Elronex.AlphaService.Telemetry;
using Elronex.AlphaService.Telemetry.Devices;
using Elronex.AlphaService.Telemetry.Devices.BaseStations;
using Elronex.AlphaService.Telemetry.Devices.Handhelds;
using Elronex.AlphaService.Telemetry.Helper;
using Elronex.AlphaService.Telemetry.Messages;
using Elronex.AlphaService.Telemetry.Observer;
using Elronex.Device;
using Elronex.Device.AlphaBase;
using Elronex.Device.AlphaBase.Messages;
using Elronex.Device.Contracts;
using IDevice = Elronex.Device.Contracts.IDevice;
using Serializer = Elronex.AlphaService.Messages.Serializer;
using ServiceBusEndPointNames = Elronex.AlphaService.Contracts.ServiceBusEndPointNames;
using Elronex.Library;
using Elronex.Library.Extensions;
using Elronex.ServiceBus;
using Elronex.AlphaService.Messages;
using NLog;
using System;
using System.Linq;

namespace Elronex.AlphaService.Addin.AlphaBase
{
    public class AlphaBase : IAlphaBase
    {
        readonly Logger _logger;
        /// <summary>
        /// Bus named from the AlphaBase endpoint name plus the serial number; created in either
        /// constructor and released only in Dispose.
        /// </summary>
        IServiceBus _serviceBus;
        /// <summary>
        /// Null until ConnectToTelemetry runs, which is why Dispose checks it before clearing
        /// IsActive.
        /// </summary>
        IServiceBus _telemetryServiceBus;
        /// <summary>
        /// Cast to IServiceBus and IMessageQueueSubscriber in ConnectToTelemetry and
        /// CreateNotifyHandler, so the factory's bus must implement both.
        /// </summary>
        IAlphaBaseServiceBus _device;
        /// <summary>
        /// Null before ConnectToTelemetry and again after DetachFromAlphaBase.
        /// </summary>
        Telemetry.Devices.BaseStations.AlphaBase _baseStation;
        readonly IDisposableList<IObserver> _observers = new DisposableList<IObserver>();

        public AlphaBase(string serialNumber, int index, string description, IntPtr handle)
        {
            _logger = NLogManager.GetLogger(GetType(), "AlphaBase_" + serialNumber);

            SerialNumber = serialNumber;
            Description = description;
            Index = index;
            Handle = handle;
            // A fresh Id per instance; a station created in ConnectToTelemetry takes it, and the
            // manager matches stations by it when listing available ones.
            Id = Guid.NewGuid();

            var busName = ServiceBusEndPointNameHelper.Concat(ServiceBusEndPointNames.AlphaBase, serialNumber);
            _serviceBus = ServiceLocator.Instance.Resolve<Contracts.IServiceBusFactory>().Create(busName);
            _device = (IAlphaBaseServiceBus)ServiceLocator.Instance.Resolve<IAlphaBaseFactory>()
                                                            .CreateDeviceServiceBus(serialNumber, index);
        }

        /// <summary>
        /// Debug path: the given device is handed on to the factory's device-bus overload, which
        /// wraps it in a DebugAlphaBaseServiceBus.
        /// </summary>
        public AlphaBase(string serialNumber, int index, string description, IntPtr handle, IDevice device)
        {
            _logger = NLogManager.GetLogger(GetType(), "AlphaBase_" + serialNumber);

            SerialNumber = serialNumber;
            Description = description;
            Index = index;
            Handle = handle;
            Id = Guid.NewGuid();

            var busName = ServiceBusEndPointNameHelper.Concat(ServiceBusEndPointNames.AlphaBase, serialNumber);
            _serviceBus = ServiceLocator.Instance.Resolve<Contracts.IServiceBusFactory>().Create(busName);
            _device = (IAlphaBaseServiceBus)ServiceLocator.Instance.Resolve<IAlphaBaseFactory>()
                                                            .CreateDeviceServiceBus(serialNumber, index, device);
        }

        ~AlphaBase()
        {
            this.Dispose();

            _logger.Debug("Finishing");
        }

        #region IAlphaBase Properties

        public Guid Id { get; private set; }

        public string SerialNumber { get; private set; }

        public string Description { get; private set; }

        public int Index { get; private set; }

        public IntPtr Handle { get; private set; }

        #endregion IAlphaBase Properties

        #region IDisposable Interface

        public void Dispose()
        {
            _logger.Debug("Disposing");

            // Teardown order: station first, then the telemetry bus is switched inactive before
            // the device bus is disposed, and that bus itself is disposed only after the
            // observers.
            _baseStation.SafeDispose();

            if (_telemetryServiceBus != null)
            {
                _telemetryServiceBus.IsActive = false;
            }
            _device.SafeDispose();

            _observers.SafeDispose();
            _telemetryServiceBus.SafeDispose();
            _serviceBus.SafeDispose();
        }

        #endregion IDisposable Interface

        #region IAlphaBase Interface

        public void ConnectToTelemetry(ITelemetry telemetry)
        {
            // Looks for an AlphaBase station already in the local node with this USB serial
            // number, such as one left link-lost by an earlier DetachFromAlphaBase.
            using (telemetry.ReadLock.Acquire())
            {
                _baseStation = telemetry.LocalNode.BaseStations.OfType<Telemetry.Devices.BaseStations.AlphaBase>()
                                                           .FirstOrDefault(station => station.UsbSerialNumber == this.SerialNumber);
            }

            // A reused station is only marked Connected here and is not added to the node again
            // below.
            var attachedBase = _baseStation != null; 
            if (!attachedBase)
            {
                // Name is null when the database holds no name, or only a blank one, for this
                // serial.
                _baseStation = new Telemetry.Devices.BaseStations.AlphaBase
                {
                    Id = this.Id,
                    UsbSerialNumber = SerialNumber,
                    Name = GetLocalDeviceNameFromDatabase(SerialNumber),
                };
            }
            else
            {
                using (telemetry.WriteLock.Acquire())
                {
                    _baseStation.LogonState = AlphaBaseLogonState.Connected;
                }
            }

            // Bridge bus at the device bus's endpoint, attached to the telemetry's queue.
            _telemetryServiceBus = ServiceLocator.Instance.Resolve<Contracts.IServiceBusFactory>()
                                                .Create(((IMessageQueueSubscriber)_device).Endpoint, telemetry.ServiceBus.AttachedMessageQueueName);

            // Example: serial X1 gives the filter alphaBase.X1 and the subscription pattern
            // *alphaBase.X1*.
            var alphaBaseFilter = string.Format("alphaBase.{0}", SerialNumber);

            // The two subscriptions form a two-way link: matching IAlphaBaseMessage traffic from
            // the telemetry side goes to the device bus, and the device bus sends its
            // IAlphaBaseMessage traffic to the bridge.
            _telemetryServiceBus.Subscribe<IAlphaBaseMessage>(string.Format("*{0}*", alphaBaseFilter), (IServiceBus)_device);
            ((IServiceBus)_device).Subscribe<IAlphaBaseMessage>(_telemetryServiceBus);

            // The observer gets its own bus factory scoped to the same filter and queue, and a
            // notify handler on a separate Notify bus.
            var observer = new ObserverFactoryObserver(telemetry, new ServiceBusFactory(alphaBaseFilter
                                                                    , telemetry.ServiceBus.AttachedMessageQueueName)
                                               , telemetry.Settings, new ObserverFactoryConnectedDevices(telemetry.ObserverBackgroundTimer)
                                               , CreateNotifyHandler(telemetry));

            // Tracked in _observers so Dispose releases it, then attached to the station.
            _observers.Add(observer);
            observer.Attach(_baseStation);

            if (!attachedBase)
            {
                telemetry.AddLocalBaseStation(_baseStation);
            }

            using (telemetry.WriteLock.Acquire())
            {
                _baseStation.State = TelemetryStateBaseStationState.BASE_CONNECTED;
            }

            // Logon is called outside the write lock, after the state is set to BASE_CONNECTED.
            _baseStation.Logon();
        }

        /// <summary>
        /// If every handheld is either not connected or a connected scout not logged on, the entry is
        /// removed; otherwise it is kept, the base and its handhelds marked as having lost their USB link.
        /// </summary>
        public void DisconnectFromTelemetry(ITelemetry telemetry)
        {
            bool empty;
            using (telemetry.ReadLock.Acquire())
            {
                // All over an empty Icms list is true, so a base with no handhelds is removed.
                empty = _baseStation.Icms.All(icm =>
                {
                    // Example: a disconnected handheld yields true; a connected scout whose
                    // LogonState is COMPLETED, or any connected handheld that is not a scout,
                    // yields false and keeps the entry.
                    var check = icm.State != TelemetryStateIcmState.CONNECTED;
                    if (!check)
                    {
                        var scout = icm as IAlphaScout;
                        if (scout != null)
                        {
                            check = scout.LogonState != TelemetryStateIcmLogonState.COMPLETED;
                        }
                    }

                    return check;
                });
            }

            if (empty)
            {
                RemoveAlphaBaseFromTelemetry(telemetry);
            }
            else
            {
                DetachFromAlphaBase(telemetry);
            }
        }

        #endregion IAlphaBase Interface

        /// <summary>
        /// Builds a bus at the device endpoint plus Notify and hands it, with the shared
        /// serializer, to the overload below; both are virtual, so a subclass can override either
        /// step.
        /// </summary>
        protected virtual INotifyHandler CreateNotifyHandler(ITelemetry telemetry)
        {
            var busName = ServiceBusEndPointNameHelper.Concat(((IMessageQueueSubscriber)_device).Endpoint, "Notify");
            var serviceBus = ServiceLocator.Instance.Resolve<Contracts.IServiceBusFactory>()
                                           .Create(busName);
            return CreateNotifyHandler(telemetry, serviceBus, Serializer.Instance);
        }

        protected virtual INotifyHandler CreateNotifyHandler(ITelemetry telemetry, IServiceBus serviceBus, ISerializer serializer)
        {
            return new NotifyHandler(telemetry, serviceBus, serializer);
        }

        /// <summary>
        /// Reads the BaseStationNames setting keyed by USB serial number; a missing setting and a
        /// null, empty or whitespace value all give null.
        /// </summary>
        protected virtual string GetLocalDeviceNameFromDatabase(string usbSerialNumber)
        {
            using (var repository = new DatabaseRepository<GlobalSetting>(true, true, true))
            {
                var localIcmName = repository.Select(GlobalSettingCategory.BaseStationNames, usbSerialNumber);
                return localIcmName == null ? null : string.IsNullOrWhiteSpace(localIcmName.Value) ? null : localIcmName.Value;
            }
        }

        /// <summary>
        /// Removes the station from the node; _baseStation itself is left set.
        /// </summary>
        void RemoveAlphaBaseFromTelemetry(ITelemetry telemetry)
        {
            telemetry.RemoveLocalBaseStation(_baseStation);
        }

        /// <summary>
        /// Under the write lock the station and each entry in Icms are marked LINK_LOST_USB; the
        /// reference is then dropped, while the station stays in the node for a later
        /// ConnectToTelemetry to find by serial number.
        /// </summary>
        void DetachFromAlphaBase(ITelemetry telemetry)
        {
            using (telemetry.WriteLock.Acquire())
            {
                _baseStation.State = TelemetryStateBaseStationState.BASE_LINK_LOST_USB;
                _baseStation.Icms.ForEach(icm => icm.State = TelemetryStateIcmState.LINK_LOST_USB);
            }
            _baseStation = null;
        }
    }
}
