/*
 * Discovers cloud connections over the service bus and keeps KnownServices in step with them.
 * Start creates the bus and subscribes to connection responses and node-lost messages. It then
 * runs Execute in a background process, which broadcasts a request whenever the last one is older
 * than TimeoutLastSendRequest; Refresh sends one at once. Each response is matched to a known
 * service by its source node. A new one is added and announced through ServicesFound, and a known
 * one is updated through HasValidChange and Copy and announced through ServicesChange. A node-lost
 * message removes that node's services and raises ServicesLost.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Threading;
using Elronex.A2.Core.AlphaPersonalNetwork;
using Elronex.AlphaService.Messages;
using Elronex.AlphaService.Messages.Internal;
using Elronex.AlphaService.Networking.Peer;
using Elronex.Library;
using Elronex.Library.Extensions;
using Elronex.Library.Threading;
using Elronex.ServiceBus;

namespace Elronex.AlphaControl.Infrastructure.AlphaService.Cloud
{
    public class CloudServiceLocator : ICloudServiceLocator
    {
        private static readonly NLog.Logger Logger = NLogManager.GetLogger(typeof (CloudServiceLocator));
        /// <summary>
        /// Starting value of TimeoutLastSendRequest; the number goes unchanged into IsOlderThan.
        /// </summary>
        private const int TIMEOUTLASTSENDREQUEST = 5000;
        public IList<CloudService> KnownServices { get; } = new List<CloudService>();

        private readonly object _lock = new object();

        private bool _disposed;
        private IServiceBus _serviceBus;
        private IAlphaPersonalNetworkService _alphaPersonalNetworkService;
        private IBackgroundProcess _backgroundAction;
        private DateTime _timeLastSendRequest;

        [ImportingConstructor]
        public CloudServiceLocator([Import] IAlphaPersonalNetworkService alphaPersonalNetworkService)
        {
            _alphaPersonalNetworkService = alphaPersonalNetworkService;
            TimeoutLastSendRequest = TIMEOUTLASTSENDREQUEST;
        }

        /// <summary>
        /// Runs the same teardown as Dispose if the object is collected without one.
        /// </summary>
        ~CloudServiceLocator()
        {
            Dispose();
        }

        public Action<IEnumerable<CloudService>> ServicesFound { get; set; }
        public Action<IEnumerable<CloudService>> ServicesLost { get; set; }
        public Action<IEnumerable<CloudService>> ServicesChange { get; set; }

        public void Dispose()
        {
            if (_disposed)
            {
                return;
            }

            // Set before anything else so a repeat call, including the finalizer's, stops at the
            // check above; callbacks are then cleared so teardown raises no notifications.
            _disposed = true;

            ServicesFound = null;
            ServicesLost = null;
            ServicesChange = null;

            Stop();

            _alphaPersonalNetworkService = null;
        }

        public void Refresh()
        {
            SendAvailableServiceRequest();
        }

        public void Start()
        {
            // Repeated Start calls do nothing while a background process exists; Stop clears it so
            // Start can run again.
            if (_backgroundAction != null)
            {
                return;
            }

            _serviceBus = CreateServiceBus("CloudServiceLocator", _alphaPersonalNetworkService.ServiceBusMessageQueueName, true);
            // Handlers are subscribed before the background process starts, so replies to its
            // first request have somewhere to go.
            _serviceBus.Subscribe<AvailableCloudConnectionResponse>(HandleAvailableCloudConnectionResponse);
            _serviceBus.Subscribe<MessageNetworkingNodeLost>(HandleMessageNetworkingNodeLost);

            _backgroundAction = CreateBackgroundAction(Execute, true);
            _backgroundAction.Start("SendAvailableCloudServiceRequest");
        }

        public virtual void Stop()
        {
            _backgroundAction.SafeDispose();
            _backgroundAction = null;
            _serviceBus.SafeDispose();
            _serviceBus = null;
        }

        protected int TimeoutLastSendRequest { get; set; }

        /// <summary>
        /// Virtual factories let a subclass supply its own bus or background process.
        /// </summary>
        protected virtual IServiceBus CreateServiceBus(string nameOfEndpoint, string nameOfMessageQueue, bool isActive)
        {
            return new Elronex.ServiceBus.ServiceBus(nameOfEndpoint, nameOfMessageQueue, isActive);
        }

        protected virtual IBackgroundProcess CreateBackgroundAction(Action processAction, bool isInfinite)
        {
            return new BackgroundAction(processAction, isInfinite, true);
        }

        protected virtual void OnServicesChange(IEnumerable<CloudService> services)
        {
            ServicesChange?.Invoke(services);
        }

        protected virtual void OnServicesFound(IEnumerable<CloudService> services)
        {
            ServicesFound?.Invoke(services);
        }

        protected virtual void OnServicesLost(IEnumerable<CloudService> services)
        {
            ServicesLost?.Invoke(services);
        }

        private void Execute()
        {
            try
            {
                lock (_lock)
                {
                    // The lock is reentrant, so SendAvailableServiceRequest takes _lock again on
                    // this thread without blocking.
                    if (_timeLastSendRequest.IsOlderThan(TimeoutLastSendRequest))
                    {
                        SendAvailableServiceRequest();
                    }
                }
            }
            finally
            {
                // In finally so each pass waits 250 ms, even one where sending throws.
                Thread.Sleep(250);
            }
        }

        private void SendAvailableServiceRequest()
        {
            lock (_lock)
            {
                // Refresh stamps the time as well, so it postpones the next periodic request by a
                // full timeout.
                _timeLastSendRequest = DateTime.Now;
            }

            // The bus is null before Start and after Stop, so sending is skipped while the
            // timestamp still moves.
            if (_serviceBus != null)
            {
                _serviceBus.Send(new AvailableCloudConnectionRequest());
            }
        }

        private void ChangeServices(IEnumerable<CloudService> changedServices)
        {
            OnServicesChange(changedServices);
        }

        private void RemoveServices(IEnumerable<CloudService> removedServices)
        {
            foreach (CloudService serviceToRemove in removedServices)
            {
                // List.Remove finds the entry through CloudService.Equals and drops the first
                // equal one.
                KnownServices.Remove(serviceToRemove);
            }

            OnServicesLost(removedServices);
        }

        private void AddNewServices(string networkNodeName, string nodeName, AvailableCloudConnectionResponse newService)
        {
            CloudService transformedService = Transform(networkNodeName, nodeName, newService);
            KnownServices.Add(transformedService);
            OnServicesFound(new[] {transformedService});
        }

        private CloudService Transform(string networkNodeName, string nodeName, AvailableCloudConnectionResponse newService)
        {
            return new CloudService(networkNodeName, nodeName, newService);
        }

        private void HandleAvailableCloudConnectionResponse(IMessageArgs args, AvailableCloudConnectionResponse message)
        {
            // One service is kept per source node; for a new one, args.Sender becomes its network
            // node.
            CloudService knownDevice = KnownServices.FirstOrDefault(Service => Service.Node == args.Source);
            if (knownDevice == null)
            {
                AddNewServices(args.Sender, args.Source, message);
            }
            else
            {
                // A rejected change leaves the stored service untouched and raises nothing.
                if (knownDevice.HasValidChange(message))
                {
                    knownDevice.Copy(message);
                    ChangeServices(new[] {knownDevice});
                }
            }
        }

        private void HandleMessageNetworkingNodeLost(IMessageArgs args, MessageNetworkingNodeLost message)
        {
            var peerNaming = new PeerNaming();
            // A service is lost when PeerNaming splits its Node into a first segment equal to the
            // lost Id. ToList fixes the matches so RemoveServices can change KnownServices while
            // iterating its own copy.
            List<CloudService> lostServices = KnownServices.Where(knownService => message.Id.Equals(peerNaming.SplitNames(knownService.Node).FirstOrDefault()))
                                                           .ToList();
            if (lostServices.Any())
            {
                RemoveServices(lostServices);
            }
        }
    }
}
