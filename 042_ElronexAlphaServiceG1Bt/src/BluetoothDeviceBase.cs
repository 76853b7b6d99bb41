/*
 * Gives each Bluetooth device service object its own service-bus endpoint and manages one
 * connection to a peer endpoint over it. The constructor creates the bus. ConnectToEndpoint then
 * records the peer, registers three disconnect handlers plus whatever the derived class subscribes
 * in SubscribeToMessages, activates the bus and replies with the derived class's connect response.
 * Each disconnect handler first checks that the message concerns the connected peer, then
 * unsubscribes the bus, clears ConnectedEndPoint and calls OnServiceBusDisconnected. Dispose
 * notifies the peer before disposing the bus. BluetoothFirmwareDevice holds a copy of another
 * device description's name and addresses under a new Id.
 */
namespace Elronex.AlphaService.G1.Bt
{
    #region Using Directives

    using System;
    using System.Linq;
    using IO.Bluetooth;
    using NLog;
    using Elronex.AlphaService.Contracts;
    using Elronex.Library;
    using Elronex.ServiceBus;


    using Elronex.AlphaService.Messages;
    using Elronex.AlphaService.Messages.Internal;
    using Elronex.AlphaControl;

    using Elronex.AlphaService.Networking.Peer;
    #endregion

    #region Supporting Types

    public abstract class BluetoothDeviceBase : IBluetoothDevice
    {
        #region Protected Fields

        /// <summary>
        /// Created for the concrete type through GetType(), so log entries are named after the
        /// derived class, not this base.
        /// </summary>
        protected readonly Logger Logger;

        #endregion

        #region Private Fields

        private IServiceBusFactory _serviceBusFactory;
        /// <summary>
        /// Set in the constructor and set to null by Dispose; SendMessage, SendNodeDisconnect and
        /// the disconnect handlers check for null before using it.
        /// </summary>
        internal IServiceBus _serviceBus;

        #endregion

        #region Private Methods

        /// <summary>
        /// Guards Dispose so its cleanup runs at most once; derived classes keep their own flag.
        /// </summary>
        private bool _disposed;

        #endregion

        #region Methods

        /// <summary>
        /// Supplies the message sent back to the peer once ConnectToEndpoint has subscribed and
        /// activated the bus.
        /// </summary>
        protected abstract object CreateSuccessfulConnectResponse();

        /// <summary>
        /// Called at the end of the subscription step, after the base disconnect handlers are
        /// registered, so derived classes add their request handlers to the same bus.
        /// </summary>
        protected abstract void SubscribeToMessages(IServiceBus serviceBus);

        #endregion

        #region Constructors

        protected BluetoothDeviceBase(IServiceBusFactory serviceBusFactory)
        {
            // Each instance gets a fresh Id, which G1BluetoothModule returns in its connect
            // response.
            Id = Guid.NewGuid();
            Logger = NLogManager.GetLogger(this.GetType());

            // Every instance builds the same endpoint name from the G1Bluetooth prefix and a fixed
            // suffix, and the factory creates the bus under that name.
            var name
                    = ServiceBusEndPointNameHelper.Concat(
                            ServiceBusEndPointNames.G1Bluetooth,
                            "BluetoothDevice_G1");

            _serviceBus = serviceBusFactory.Create(name);
        }

        #endregion

        #region IBluetoothDevice Members

        /// <inheritdoc/>
        public Guid Id { get; private set; }

        /// <inheritdoc/>
        public IBluetoothDeviceInfo DeviceInfo { get; set; }

        /// <inheritdoc/>
        public string ConnectedEndPoint { get; internal set; }

        public void Dispose()
        {
            Dispose(true);
        }

        /// <inheritdoc/>
        protected virtual void Dispose(bool dispose)
        {
            if (!_disposed)
            {
                if (dispose)
                {
                    if (_serviceBus != null)
                    {
                        // The disconnect notice goes out before the bus is disposed, because
                        // SendNodeDisconnect needs the bus to send it.
                        SendNodeDisconnect();
                        _serviceBus.Dispose();
                        _serviceBus = null;
                    }
                }
            }
            // Set even when dispose is false, so a later Dispose(true) does no cleanup.
            _disposed = true;
        }

        /// <summary>
        /// True if the protected internal ServiceBus is not 
        /// <see langword="null"/>, false otherwise.
        /// </summary>
        protected bool HasServiceBus
        {
            get { return _serviceBus != null; }
        }

        /// <inheritdoc/>
        public void ConnectToEndpoint(string senderEndpoint)
        {
            // ConnectedEndPoint must be set before SubscribeServiceBus, since GetLocalPeerNodeName
            // splits it to pick the subscription name for the endpoint-dispose message.
            ConnectedEndPoint = senderEndpoint;
            Logger.Info("Connected to endpoint: {0}", ConnectedEndPoint);
            SubscribeServiceBus();
            // The bus is marked active before the response is sent, and the response goes straight
            // to the sender with this bus's endpoint as the reply address.
            _serviceBus.IsActive = true;
            _serviceBus.Send(
                new MessageQueueItem
                {
                    ReceiverEndpoint = senderEndpoint,
                    SenderEndpoint = _serviceBus.Endpoint,
                    Message = CreateSuccessfulConnectResponse()
                });
        }

        private string GetLocalPeerNodeName()
        {
            // PeerNaming splits the connected endpoint into node names and the first one is used;
            // an endpoint that yields no names makes First throw.
            return new PeerNaming().SplitNames(ConnectedEndPoint).First();
        }

        protected void SendNodeDisconnect()
        {
            // Any exception from sending is swallowed, so Dispose and the availability timer go on
            // regardless.
            try
            {
                // Nothing is sent when the bus is gone or no peer is connected, for example after
                // a disconnect handler has cleared ConnectedEndPoint.
                if (_serviceBus != null && ConnectedEndPoint != null)
                {
                    _serviceBus.Send(
                        new MessageQueueItem
                        {
                            ReceiverEndpoint = ConnectedEndPoint,
                            SenderEndpoint = _serviceBus.Endpoint,
                            Message = new NetworkingNodeDisconnect
                            {
                                node_id = _serviceBus.Endpoint
                            }
                        });
                }
            }
            catch { }
        }

        /// <summary>
        /// Drops the item without error once Dispose has cleared the bus, so late callbacks from
        /// asynchronous work do not fail here.
        /// </summary>
        protected void SendMessage(MessageQueueItem item)
        {
            if (_serviceBus != null)
            {
                _serviceBus.Send(item);
            }
        }

        private void SubscribeServiceBus()
        {
            // The endpoint-dispose subscription is filtered by the local peer node name; the other
            // two take all such messages and filter inside their handlers.
            _serviceBus.Subscribe<MessageServiceBusEndpointDispose>(
                    GetLocalPeerNodeName(),
                    ProcessPrivateMessageServiceBusEndpointDispose)
                    .Subscribe<MessageNetworkingNodeLost>(
                            ProcessPrivateMessageNetworkingNodeLost)
                    .Subscribe<NetworkingNodeDisconnect>(
                            ProcessPrivateNetworkingNodeDisconnect);
            SubscribeToMessages(_serviceBus);
        }

        /// <summary>
        /// Gets called when a <see cref="MessageServiceBusEndpointDispose"/> message 
        /// is processed.
        /// </summary>
        /// <remarks>
        /// When deriving from this class, subscribe to this virtual method instead 
        /// of using the service bus subscription.
        /// </remarks>
        protected virtual void OnServiceBusDisconnected()
        {
            
        }

        /// <summary>
        /// Processes the private message <see cref="MessageNetworkingNodeLost"/> 
        /// received on the service bus, in which the service bus will be unsubscribed.
        /// </summary>
        /// <param name="args">The message args for the message.</param>
        /// <param name="message">The message itself.</param>
        private void ProcessPrivateMessageNetworkingNodeLost(
                                                    IMessageArgs args,
                                                    MessageNetworkingNodeLost message)
        {
            // Node-lost ids are matched with PeerNaming.Contains against the connected endpoint,
            // so losing any node that is part of it ends the connection.
            if (!new PeerNaming().Contains(ConnectedEndPoint, message.Id))
            {
                return;
            }
            Logger.Info("Disconnecting from endpoint: {0}", ConnectedEndPoint);
            if (_serviceBus != null)
            {
                // After unsubscribing, ConnectedEndPoint is cleared so request handlers, whose
                // sender check compares with it, ignore further messages until the next
                // ConnectToEndpoint.
                _serviceBus.UnSubscribe();
            }
            ConnectedEndPoint = null;
            OnServiceBusDisconnected();
        }

        private void ProcessPrivateNetworkingNodeDisconnect(IMessageArgs args, NetworkingNodeDisconnect message)
        {
            // Only a disconnect sent by the connected endpoint itself counts; once
            // ConnectedEndPoint is null, Equals returns false and the message is ignored.
            if (!args.Sender.Equals(ConnectedEndPoint))
            {
                return;
            }
            Logger.Info("Disconnecting from endpoint: {0}", ConnectedEndPoint);
            if (_serviceBus != null)
            {
                _serviceBus.UnSubscribe();
            }
            ConnectedEndPoint = null;
            OnServiceBusDisconnected();
        }

        /// <summary>
        /// Processes the private message <see cref="MessageServiceBusEndpointDispose"/> 
        /// received on the service bus, in which the service bus will be unsubscribed.
        /// </summary>
        /// <param name="args">The message args for the message.</param>
        /// <param name="message">The message itself.</param>
        private void ProcessPrivateMessageServiceBusEndpointDispose(
                                                    IMessageArgs args,
                                                    MessageServiceBusEndpointDispose message)
        {
            // Matched by exact name against the connected endpoint, unlike the node-lost handler's
            // membership test.
            if (message.EndpointName != ConnectedEndPoint)
            {
                return;
            }
            Logger.Info("Disconnecting from endpoint: {0}", ConnectedEndPoint);
            if (_serviceBus != null)
            {
                _serviceBus.UnSubscribe();
            }
            ConnectedEndPoint = null;
            OnServiceBusDisconnected();
        }
        #endregion
    }


    /// <summary>
    /// Keeps a copy of another device description's name and addresses under its own new Id, with a
    /// settable ConnectedEndPoint that neither the constructor nor CopyInfo touches.
    /// </summary>
    public class BluetoothFirmwareDevice :
        IBluetoothDeviceInfo
    {
        #region IBluetoothDeviceInfo Members

        /// <inheritdoc/>
        public Guid Id { get; private set; }

        /// <inheritdoc/>
        public string Name { get; private set; }

        /// <inheritdoc/>
        public string Address { get; private set; }

        /// <inheritdoc/>
        public long AddressAsLong { get; private set; }

        /// <inheritdoc/>
        public string ConnectedEndPoint { get; set; }

        #endregion

        #region Constructors

        public BluetoothFirmwareDevice(IBluetoothDeviceInfo info)
        {
            Name = info.Name;
            Address = info.Address;
            AddressAsLong = info.AddressAsLong;
            Id = Guid.NewGuid();
        }

        #endregion

        #region Methods

        /// <summary>
        /// Refreshes the copied fields in place; Id and ConnectedEndPoint keep their values.
        /// </summary>
        public void CopyInfo(IBluetoothDeviceInfo info)
        {
            Name = info.Name;
            Address = info.Address;
            AddressAsLong = info.AddressAsLong;
        }

        #endregion
    }
    #endregion
} 
