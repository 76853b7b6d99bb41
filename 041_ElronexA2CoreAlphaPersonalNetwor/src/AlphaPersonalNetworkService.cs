/*
 * Keeps one process-wide service that joins this machine to a peer network. Construction registers
 * the peer message types with the serializer, fixes the node id, and builds a peer node monitor on
 * the service's own queue. Start creates a peer node, hands it to each auto-discovery item, then
 * runs a background loop that refreshes the connection state and asks discovery to reconnect,
 * pausing about a second between passes. Stop tears these down in reverse order, and Dispose also
 * releases the monitor. IsConnected is true while the peer node holds an active item, and each
 * change of that value raises ConnectionStateChanged.
 */
using NLog;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Elronex.A2.Core.AlphaPersonalNetwork;
using Elronex.AlphaService.Messages;
using Elronex.AlphaService.Networking;
using Elronex.AlphaService.Networking.AutoDiscovery;
using Elronex.AlphaService.Networking.Peer;
using Elronex.Library;
using Elronex.Library.Extensions;
using Elronex.Library.Threading;
using Elronex.ServiceBus;
using Elronex.AlphaService.Contracts;

namespace Elronex.A2.Core.AlphaPersonalNetwork
{
    /// <summary>
    /// The expected order of use is CreateInstance, then Start, then Stop or Dispose; Start may be
    /// called again after Stop.
    /// </summary>
    public class AlphaPersonalNetworkService : IAlphaPersonalNetworkService
    {
        private static readonly NLog.Logger Logger = NLogManager.GetLogger(typeof(AlphaPersonalNetworkService));
        /// <summary>
        /// Every bus this service builds uses this queue: the monitor's bus, the peer node's bus
        /// and each bus from the factory methods.
        /// </summary>
        private const string MessageQueueName = "alphaPersonalNetwork";
        private readonly IAlphaPersonalNetworkSettings _apnSettings;
        private IPeerNode _peerNode;
        private IBackgroundProcess _backgroundAction;
        private bool _disposed;
        private bool _isConnected;
        /// <summary>
        /// Guards only _isConnected; the other fields are read and written without it.
        /// </summary>
        private readonly object _lock = new object();
        /// <summary>
        /// Holds the discovery items for the current run only; Stop disposes them and clears the
        /// list.
        /// </summary>
        private readonly IList<IAutoDiscovery> _listAutoDiscovery = new List<IAutoDiscovery>();

        /// <summary>
        /// Private, so the only way to create an instance is through CreateInstance.
        /// </summary>
        private AlphaPersonalNetworkService(IAlphaPersonalNetworkSettings settings, string id)
        {
            Logger.Debug("Creating...");
            _apnSettings = settings;
            
            // Registered before any bus is built here, so these peer messages can be serialized
            // from the start.
            Serializer.Instance.Add<PeerPing>();
            Serializer.Instance.Add<PeerRenameMachine>();
            Serializer.Instance.Add<PeerNodeStateRequest>();
            Serializer.Instance.Add<PeerNodeStateResponse>();

            // With a null or empty id, the id becomes the computer's unique id plus IdSuffix; for
            // example, machine id "X" gives "X_APN".
            Id = string.IsNullOrEmpty(id) ? GetUniqueSystemId() + IdSuffix : id;

            PeerNodeMonitor = new PeerNodeMonitor(new Elronex.ServiceBus.ServiceBus("PeerNodeMonitor", ServiceBusMessageQueueName, true), new BackgroundTimer());
        }
        
        /// <summary>
        /// Goes through Dispose, whose _disposed flag turns any later call into a no-op.
        /// </summary>
        ~AlphaPersonalNetworkService()
        {
            Dispose();
        }
        
        public static IAlphaPersonalNetworkService Instance { get; private set; }

        public static IAlphaPersonalNetworkService CreateInstance(IAlphaPersonalNetworkSettings settings, string id)
        {
            // Each call replaces the static Instance; the previous instance is not disposed here.
            Instance = new AlphaPersonalNetworkService(settings, id);
            return Instance;
        }

        public static IAlphaPersonalNetworkService CreateInstance(IAlphaPersonalNetworkSettings settings)
        {
            return CreateInstance(settings, null);
        }

        public string Id { get; private set; }
        public IPeerNodeMonitor PeerNodeMonitor { get; private set; }

        public bool IsConnected
        {
            get
            {
                lock (_lock)
                {
                    return _isConnected;
                }
            }
            set
            {
                // Reads the old value through the getter's own lock, writes the new value under
                // the lock, and raises the event outside the lock, and only when the value
                // actually changed.
                var beforeState = IsConnected;
                lock (_lock)
                {
                    _isConnected = value;
                }
                if (beforeState != value)
                {
                    OnConnectionStateChanged();
                }
            }
        }
        public event EventHandler<EventArgs> ConnectionStateChanged;
        
        public bool IsActive
        {
            get { return _backgroundAction != null; }
        }

        public void Dispose()
        {
            // _disposed is set before Stop, so Stop skips UpdateConnectionState and
            // OnConnectionStateChanged stays silent from then on.
            if (_disposed) return;
            _disposed = true;
            
            Logger.Debug("Disposing");
            Stop();

            if (PeerNodeMonitor != null)
            {
                PeerNodeMonitor.Dispose();
                PeerNodeMonitor = null;
            }
        }
        
        /// <summary>
        /// Returns true on an exact match with Id; otherwise it takes the first part PeerNaming
        /// splits off. With Id "M1_APN", a node name whose first part is "M1" also counts as local.
        /// </summary>
        public bool IsLocalNode(string nodeName)
        {
            if (Id.Equals(nodeName)) return true;
            
            var machineName = new PeerNaming().SplitNames(nodeName).FirstOrDefault();
            return Id.Equals(machineName + IdSuffix);
        }
        
        public string ServiceBusMessageQueueName { get { return MessageQueueName; } }
        public string IdSuffix { get { return "_APN"; } }
        public IPeerNode LocalPeerNode { get { return _peerNode; } }
        public string LocalMachineName { get { return _apnSettings.MachineName; } }
        public string LocalHumanReadableMachineName { get { return _apnSettings.HumanReadableMachineName; } }
        public DeviceType LocalDeviceType { get { return _apnSettings.DeviceType; } }
        
        public void Start(IServiceLocator serviceLocator, IPeerManagerServiceFactory serviceFactory, INetworkAddress networkAddress, IEnumerable<IAutoDiscovery> listAutoDiscovery)
        {
            // A repeated Start while the background action exists is ignored, and the new
            // discovery list is not added.
            if (IsActive) return;

            listAutoDiscovery.ForEach(item =>
            {
                _listAutoDiscovery.Add(item);
            });

            // The peer node has to exist before discovery is initialized, because each Initialize
            // call receives it.
            _peerNode = new AlphaPersonalNetworkServicePeerNode(Id, new PeerNodeServiceBus(Id, ServiceBusMessageQueueName, true), _apnSettings);

            _listAutoDiscovery.ForEach(item =>
            {
                item.Initialize(serviceLocator, serviceFactory, _peerNode, networkAddress);
            });

            // The loop starts only after discovery is initialized, and the next line gives
            // IsConnected its first value straight away.
            SetupBackgroundProcess(serviceLocator.Resolve<IBackgroundFactory>());
            UpdateConnectionState();
        }
        
        public void Stop()
        {
            // The background loop is stopped first, so it cannot touch a peer node or discovery
            // item while they are being disposed.
            TypeExtensions.SafeDispose(ref _backgroundAction);
            TypeExtensions.SafeDispose(ref _peerNode);
            _listAutoDiscovery.ForEach(item => item.Dispose());
            _listAutoDiscovery.Clear();
            // Outside Dispose, the peer node is gone by now, so the state drops to false and the
            // event fires if it was true.
            if (!_disposed) UpdateConnectionState();
        }
        
        /// <summary>
        /// Each overload binds its bus to ServiceBusMessageQueueName whatever queue name is passed
        /// in; the TCP overload throws NotSupportedException.
        /// </summary>
        IServiceBus IServiceBusFactory.Create(string nameOfEndpoint) { return new Elronex.ServiceBus.ServiceBus(nameOfEndpoint, ServiceBusMessageQueueName); }
        IServiceBus IServiceBusFactory.Create(string nameOfEndpoint, string nameOfMessageQueue) { return new Elronex.ServiceBus.ServiceBus(nameOfEndpoint, ServiceBusMessageQueueName); }
        IServiceBus IServiceBusFactory.Create(string nameOfEndpoint, string nameOfMessageQueue, IMessageQueueFactory messageQueueFactory) { return new Elronex.ServiceBus.ServiceBus(nameOfEndpoint, ServiceBusMessageQueueName, messageQueueFactory); }
        IServiceBus IServiceBusFactory.Create(ITcpClient tcpClient) { throw new NotSupportedException(); }

        private void OnConnectionStateChanged()
        {
            if (_disposed) return;
            if (ConnectionStateChanged != null)
            {
                ConnectionStateChanged(this, EventArgs.Empty);
            }
        }
        
        private void UpdateConnectionState()
        {
            // Connected means at least one peer item is in the Active state; a null peer node
            // gives false.
            IsConnected = _peerNode != null && _peerNode.Items.Any(item => item.Value.State == PeerItemState.Active);
        }
        
        private string GetUniqueSystemId()
        {
            var machineId = Computer.UniqueIdOfComputer().ToString();
            Logger.Debug("deviceSerial={0}", machineId);
            return machineId;
        }

        private void SetupBackgroundProcess(IBackgroundFactory backgroundFactory )
        {
            // Each pass refreshes the state and then calls Reconnect on every discovery item;
            // exceptions are logged so that later passes still run.
            _backgroundAction = backgroundFactory.CreateBackgroundAction(() =>
                {
                    try
                    {
                        UpdateConnectionState();
                        _listAutoDiscovery.ForEach(item =>
                        {
                            item.Reconnect();
                        });
                    }
                    catch (Exception ex)
                    {
                        Logger.FatalException("Error executing APN background thread: " + ex.Message, ex);
                    }
                    finally
                    {
                        // Sleeps only while the action is still running, so shutdown is not held
                        // up by the one-second pause.
                        if (_backgroundAction != null && !_backgroundAction.IsTerminated)
                        {
                            Thread.Sleep(1000);
                        }
                    }
                }, true, false );
            _backgroundAction.Start("apn");
        }

        public IEnumerable<IPeerItem> GetConnectedEndpoints()
        {
            // Returns a lazy query that is evaluated when enumerated; it needs Start to have
            // created the peer node.
            return _peerNode.Items.Where(p => p.Value.State == PeerItemState.Active).Select(i => i.Value);
        }
    }
    
    /// <summary>
    /// A peer node whose display name and device type come from the shared settings; setting the
    /// name writes through to those settings.
    /// </summary>
    internal class AlphaPersonalNetworkServicePeerNode : PeerNode, IAlphaPersonalNetworkServicePeerNode
    {
        private readonly IAlphaPersonalNetworkSettings _settings;

        public AlphaPersonalNetworkServicePeerNode(string id, IServiceBus serviceBus, IAlphaPersonalNetworkSettings settings)
            : base(id, serviceBus)
        {
            _settings=settings;
        }

        public override string HumanReadableMachineName
        {
            get { return _settings.HumanReadableMachineName; }
            set { _settings.HumanReadableMachineName = value; }
        }
        public override DeviceType DeviceType
        {
            get { return _settings.DeviceType; }
        }
    }
}
