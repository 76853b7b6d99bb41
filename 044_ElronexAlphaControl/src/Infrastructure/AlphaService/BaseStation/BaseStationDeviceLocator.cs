using System;
using System.Collections.Generic;
using System.Linq;
using Elronex.AlphaService.Contracts;
using Elronex.AlphaService.Messages;
using Elronex.AlphaService.Messages.Internal;
using Elronex.AlphaService.Networking.Peer;
using Elronex.Library.Extensions;
using Elronex.Library.Threading;
using Elronex.ServiceBus;
using NLog;

namespace Elronex.AlphaControl.Infrastructure.AlphaService.BaseStation
{
    /// <summary>
    /// Finds the base stations of the nodes on the network, as the blockable device locator finds
    /// blockable devices: the availability request is sent again every 5 s, each node's answer is
    /// compared with the devices known from that node.
    /// </summary>
    public class BaseStationDeviceLocator : IBaseStationDeviceLocator
    {
        /// <summary>
        /// Milliseconds; Execute checks this about every 250 ms, so a request goes out roughly
        /// every 5 s unless Refresh sends one sooner.
        /// </summary>
        private const int TimeoutLastSendRequest = 5000;

        private bool _disposed;
        private IServiceBus _serviceBus;
        private IServiceBusFactory _serviceBusFactory;
        private readonly Guid _id = Guid.NewGuid();
        private IBackgroundProcess _backgroundAction;
        private readonly object _lock = new object();
        private readonly List<BaseStationDevice> _knownDevices = new List<BaseStationDevice>();
        /// <summary>
        /// Until the first request this holds DateTime.MinValue.
        /// </summary>
        private DateTime _timeLastSendRequest;

        protected readonly Logger Logger;

        public BaseStationDeviceLocator(IServiceBusFactory serviceBusFactory)
        {
            Logger = Elronex.Library.NLogManager.GetLogger(GetType(), "_" + _id);
            _serviceBusFactory = serviceBusFactory;
        }

        public Action<IEnumerable<BaseStationDevice>> DevicesFound { get; set; }
        public Action<IEnumerable<BaseStationDevice>> DevicesLost { get; set; }
        public Action<IEnumerable<BaseStationDevice>> DevicesChange { get; set; }

        public void Dispose()
        {
            // Repeated Dispose calls do nothing.
            if (_disposed)
            {
                return;
            }
            _disposed = true;

            DevicesFound = null;
            DevicesLost = null;

            Stop();

            _serviceBusFactory = null;
        }

        public void Refresh()
        {
            SendAvailableDeviceRequest();
        }

        public void Start()
        {
            _serviceBus = _serviceBusFactory.Create(GetType().Name + "_" + _id);

            _serviceBus.Subscribe<MessageNetworkingNodeLost>(HandleMessageNetworkingNodeLost);
            _serviceBus.Subscribe<AvailableBaseStationsResponse>(HandleAvailableBaseStationsResponse);

            _backgroundAction = new BackgroundAction(Execute, true, true);
            _backgroundAction.Start("base_station_locator");
        }

        public void Stop()
        {
            if (_backgroundAction != null)
            {
                _backgroundAction.Dispose();
                _backgroundAction = null;
            }

            if (_serviceBus != null)
            {
                _serviceBus.Dispose();
                _serviceBus = null;
            }
        }

        protected virtual void OnDevicesFound(IEnumerable<BaseStationDevice> devices)
        {
            DevicesFound?.Invoke(devices);
        }

        protected virtual void OnDevicesLost(IEnumerable<BaseStationDevice> devices)
        {
            DevicesLost?.Invoke(devices);
        }

        protected virtual void OnDevicesChange(IEnumerable<BaseStationDevice> devices)
        {
            DevicesChange?.Invoke(devices);
        }

        private void SendAvailableDeviceRequest()
        {
            lock (_lock)
            {
                _timeLastSendRequest = DateTime.Now;
            }

            _serviceBus?.Send(new AvailableBaseStationsRequest());
        }

        private void Execute()
        {
            try
            {
                lock (_lock)
                {
                    // Refresh also updates the timestamp, so an explicit refresh postpones the
                    // next automatic request.
                    if (_timeLastSendRequest.IsOlderThan(TimeoutLastSendRequest))
                    {
                        SendAvailableDeviceRequest();
                    }
                }
            }
            finally
            {
                // The sleep is in a finally block so the loop waits 250 ms even when sending
                // throws.
                System.Threading.Thread.Sleep(250);
            }
        }

        private void HandleAvailableBaseStationsResponse(IMessageArgs args, AvailableBaseStationsResponse message)
        {
            List<BaseStationDevice> knownDevices;
            lock (_lock)
            {
                // Only devices known from the answering node are compared, so one node's answer
                // never removes another node's devices.
                knownDevices = _knownDevices.Where(device => device.Node == args.Source).ToList();
            }

            // The first answer from a node reports all of its devices as found.
            var newDevices = message.devices.Where(nodeDevice => !knownDevices.Any(known => known.Id == new Guid(nodeDevice.guid)))
                .Select(nodeDevice => new BaseStationDevice(args.Sender, args.Source, nodeDevice)).ToList();
            var removedDevices = knownDevices.Where(known => !message.devices.Any(nodeDevice => known.Id == new Guid(nodeDevice.guid))).ToList();
            var changedDevices = new List<BaseStationDevice>();
            foreach (var known in knownDevices)
            {
                var nodeDevice = message.devices.FirstOrDefault(device => known.Id == new Guid(device.guid));
                if (nodeDevice != null && !known.Equals(nodeDevice))
                {
                    // A changed device is updated in place, so holders of the object see the new
                    // values.
                    known.Copy(nodeDevice);
                    changedDevices.Add(known);
                }
            }

            // The known list is updated under the lock, but the callbacks below run outside it.
            lock (_lock)
            {
                _knownDevices.AddRange(newDevices);
                removedDevices.ForEach(device => _knownDevices.Remove(device));
            }

            if (newDevices.Any())
            {
                OnDevicesFound(newDevices);
            }
            if (removedDevices.Any())
            {
                OnDevicesLost(removedDevices);
            }
            if (changedDevices.Any())
            {
                OnDevicesChange(changedDevices);
            }
        }

        private void HandleMessageNetworkingNodeLost(IMessageArgs args, MessageNetworkingNodeLost message)
        {
            PeerNaming naming = new PeerNaming();
            List<BaseStationDevice> lostDevices;
            lock (_lock)
            {
                // A device belongs to the lost node when the first part of its split Node name
                // equals the node's Id.
                lostDevices = _knownDevices.Where(device => message.Id.Equals(naming.SplitNames(device.Node).FirstOrDefault())).ToList();
                lostDevices.ForEach(device => _knownDevices.Remove(device));
            }
            if (lostDevices.Any())
            {
                OnDevicesLost(lostDevices);
            }
        }
    }
}
