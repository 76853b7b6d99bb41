/*
 * Tracks blockable network devices through a private service bus. Start creates the bus, lets
 * every injected handler subscribe to it and runs a background loop that asks the handlers to send
 * an availability request once the previous one is stale. Handlers feed results back through
 * AddDevices, RemoveDevices and ChangeDevices, which update KnownDevices and raise the matching
 * callback, and a lost-node message removes the devices belonging to that node. Stop tears down
 * loop and bus; Dispose also unregisters the handlers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Elronex.AlphaService.Contracts;
using Elronex.AlphaService.Messages.Internal;
using Elronex.AlphaService.Networking.Peer;
using Elronex.Library.Extensions;
using Elronex.Library.Threading;
using Elronex.ServiceBus;
using NLog;

namespace Elronex.AlphaControl.Infrastructure.AlphaService
{
    public class BlockableDeviceLocator : IBlockableDeviceLocator, IDisposable
    {
        /// <summary>
        /// Passed to IsOlderThan; once the last request is older than this, the loop sends again.
        /// </summary>
        private const int TimeoutLastSendRequest = 5000;

        private bool _disposed;
        private IServiceBus _serviceBus;
        private IServiceBusFactory _serviceBusFactory;
        private readonly IEnumerable<IBlockableDeviceHandler> _deviceHandler;
        private readonly Guid _id = Guid.NewGuid();
        private IBackgroundProcess _backgroundAction;
        private readonly object _lock = new object();
        private readonly IList<IBlockableDevice> _knownDevices = new List<IBlockableDevice>();
        /// <summary>
        /// Shared by Refresh and the loop under _lock; it holds default(DateTime) until the first
        /// send.
        /// </summary>
        private DateTime _timeLastSendRequest;

        protected readonly Logger Logger;

        public BlockableDeviceLocator(IServiceBusFactory serviceBusFactory, IEnumerable<IBlockableDeviceHandler> deviceHandler)
        {
            Logger = Elronex.Library.NLogManager.GetLogger(GetType(), "_" + _id);
            // Materializes the handler sequence once, so Dispose unregisters exactly the handlers
            // registered here.
            _deviceHandler = new List<IBlockableDeviceHandler>(deviceHandler);
            _serviceBusFactory = serviceBusFactory;
            _deviceHandler.ForEach(item => item.Register(this));
        }

        ~BlockableDeviceLocator()
        {
            Dispose();
        }

        public Action<IEnumerable<IBlockableDevice>> DevicesFound { get; set; }
        public Action<IEnumerable<IBlockableDevice>> DevicesLost { get; set; }
        public Action<IEnumerable<IBlockableDevice>> DevicesChange { get; set; }
        public IEnumerable<IBlockableDevice> KnownDevices => _knownDevices;


        public void Dispose()
        {
            // Repeat calls, including the one from the finalizer, return here.
            if (_disposed)
            {
                return;
            }
            _disposed = true;

            DevicesFound = null;
            DevicesLost = null;

            Stop();

            _deviceHandler.ForEach(item => item.Unregister(this));

            _serviceBusFactory = null;
        }

        public void Refresh()
        {
            SendAvailableDeviceRequest();
        }

        public void Start()
        {
            // The bus name is the type name plus this instance's id; until Start runs, no request
            // reaches any handler.
            _serviceBus = _serviceBusFactory.Create(GetType().Name + "_" + _id);

            _serviceBus.Subscribe<MessageNetworkingNodeLost>(HandleMessageNetworkingNodeLost);

            _deviceHandler.ForEach(item => item.SubscribeServiceBus(_serviceBus));

            _backgroundAction = new BackgroundAction(Execute, true, true);
            _backgroundAction.Start("device_locator");

            Logger.Trace("Starting Looking for blockable devices");
        }

        public void Stop()
        {
            // The loop stops before the bus goes away, and nulling both fields lets Stop run again
            // or before Start.
            if (_backgroundAction != null)
            {
                Logger.Trace("Ending Looking for blockable devices");
                _backgroundAction.Dispose();
                _backgroundAction = null;
            }

            if (_serviceBus != null)
            {
                _serviceBus.Dispose();
                _serviceBus = null;
            }
        }
        
        public void ChangeDevices(IEnumerable<IBlockableDevice> changedDevices)
        {
            OnDevicesChange(changedDevices);
        }

        public void RemoveDevices(IEnumerable<IBlockableDevice> removedDevices)
        {
            foreach (IBlockableDevice changedDevice in removedDevices)
            {
                _knownDevices.Remove(changedDevice);
            }
            OnDevicesLost(removedDevices);
        }

        public void AddDevices(IEnumerable<IBlockableDevice> newDevices)
        {
            foreach (IBlockableDevice changedDevice in newDevices)
            {
                _knownDevices.Add(changedDevice);
            }
            // The callback gets the caller's sequence, not the updated known list.
            OnDevicesFound(newDevices);
        }

        protected virtual void OnDevicesChange(IEnumerable<IBlockableDevice> devices)
        {
            DevicesChange?.Invoke(devices);
        }

        protected virtual void OnDevicesFound(IEnumerable<IBlockableDevice> devices)
        {
            DevicesFound?.Invoke(devices);
        }

        protected virtual void OnDevicesLost(IEnumerable<IBlockableDevice> devices)
        {
            DevicesLost?.Invoke(devices);
        }

        private void SendAvailableDeviceRequest()
        {
            lock (_lock)
            {
                // Stamping before sending makes a manual Refresh restart the staleness timer, so
                // the loop does not resend right after it.
                _timeLastSendRequest = DateTime.Now;
            }

            // Without a bus nothing is sent, yet the timestamp still moves.
            if (_serviceBus != null)
            {
                _deviceHandler.ForEach(item => item.Send(_serviceBus));
            }
            Logger.Trace("Sending available devices request");
        }

        private void Execute()
        {
            try
            {
                lock (_lock)
                {
                    // SendAvailableDeviceRequest takes _lock again on the same thread; Monitor
                    // locks are re-entrant, so this does not block.
                    if (_timeLastSendRequest.IsOlderThan(TimeoutLastSendRequest))
                    {
                        SendAvailableDeviceRequest();
                    }
                }
            }
            finally
            {
                // The 250 ms pause in finally paces every pass, also when sending throws.
                System.Threading.Thread.Sleep(250);
            }
        }

        private void HandleMessageNetworkingNodeLost(IMessageArgs args, MessageNetworkingNodeLost message)
        {
            PeerNaming naming = new PeerNaming();
            // ToList snapshots the matches before RemoveDevices edits the list that KnownDevices
            // enumerates, which would otherwise break the enumeration.
            List<IBlockableDevice> knownDevicesToFind = KnownDevices.Where(knownDevice => message.Id.Equals(naming.SplitNames(knownDevice.Node).FirstOrDefault())).ToList();
            // DevicesLost fires only when at least one known device matched the lost node's id.
            if (knownDevicesToFind.Any())
            {
                RemoveDevices(knownDevicesToFind);
            }

            Logger.Trace("Remote device node lost");
        }
    }
}
