/*
 * Gives each bluetooth device its own service bus endpoint and manages one peer connection over
 * it. ConnectToEndpoint records the peer, attaches the base handlers and the derived class's
 * handlers, activates the bus and replies with a connect response built by the derived class. The
 * three disconnect handlers each unsubscribe, clear ConnectedEndPoint and call
 * OnServiceBusDisconnected. Dispose sends a node disconnect to the peer, then disposes and drops
 * the bus, after which sending does nothing.
 */
using System;
using System.Linq;
using Elronex.AlphaControl;
using Elronex.AlphaService.Contracts;
using Elronex.AlphaService.Messages.Internal;
using Elronex.AlphaService.Networking.Peer;
using Elronex.Library;
using Elronex.ServiceBus;
using NLog;

namespace Elronex.AlphaService.M1.Bt
{
	// base class for a device expected to provide bluetooth support. This class sets up a ServiceBus for this device, and
	// defines some initial operations
	public abstract class BluetoothDeviceBase : IBluetoothDevice, IDisposable
	{
		protected readonly Logger Logger;
		private IServiceBusFactory _serviceBusFactory;
		private IServiceBus _serviceBus;
		private bool _disposed;

		protected BluetoothDeviceBase( IServiceBusFactory serviceBusFactory )
		{
			// A new Id is made for each instance; it is not taken from the device info.
			Id = Guid.NewGuid();
			Logger = NLogManager.GetLogger( GetType() );

			// Every instance builds the same endpoint name from the M1 bluetooth name and the
			// fixed suffix.
			var endpoint = ServiceBusEndPointNameHelper.Concat( ServiceBusEndPointNames.M1Bluetooth, "BluetoothDevice_M1" );
			_serviceBus = serviceBusFactory.Create( endpoint );
		}

		public Guid Id { get; private set; }

		public IO.Bluetooth.IBluetoothDeviceInfo DeviceInfo { get; set; }

		#region ServiceBus, and messaging

		// set the internal data that links the device with another service bus endpoint
		public void ConnectToEndpoint( string senderEndpoint )
		{
			// Must be set before SubscribeServiceBus, because GetLocalPeerNodeName splits this
			// value to choose the node for the dispose subscription.
			ConnectedEndPoint = senderEndpoint;
			Logger.Info( "Connected to endpoint: {0}", ConnectedEndPoint );

			// attach to the service bus, so the other device can send messages to us
			SubscribeServiceBus();
			// Turned on only after the handlers are attached.
			_serviceBus.IsActive = true;

			// send a successful connect response to the other bus endpoint
			var message = new MessageQueueItem {
				ReceiverEndpoint = senderEndpoint,
				SenderEndpoint = _serviceBus.Endpoint,
				Message = CreateSuccessfulConnectResponse()
			};
			// The reply goes back to the requesting endpoint, with a payload built by the derived
			// class.
			_serviceBus.Send( message );
		}

		public string ConnectedEndPoint { get; private set; }

		private string GetLocalPeerNodeName()
		{
			var peerNaming = new PeerNaming();
			var nodeNames = peerNaming.SplitNames( ConnectedEndPoint );
			// First throws if SplitNames returns an empty sequence.
			return nodeNames.First();
		}

		protected void SendNodeDisconnect()
		{
			// Any send failure is swallowed, so Dispose still goes on to dispose the bus.
			try {
				// Nothing is sent when there is no bus or no connected peer; node_id carries our
				// own endpoint.
				if (( _serviceBus != null ) && ( ConnectedEndPoint != null )) {
					var anInitResponse = new MessageQueueItem {
						ReceiverEndpoint = ConnectedEndPoint,
						SenderEndpoint = _serviceBus.Endpoint,
						Message = new NetworkingNodeDisconnect {
							node_id = _serviceBus.Endpoint
						}
					};
					_serviceBus.Send( anInitResponse );
				}
			}
			catch { }
		}

		protected void SendMessage( MessageQueueItem item )
		{
			// After Dispose the bus is null, so the item is silently dropped.
			if (_serviceBus != null) {
				_serviceBus.Send( item );
			}
		}

		private void SubscribeServiceBus()
		{
			// Only the dispose message is subscribed with the local peer node name as the first
			// argument.
			_serviceBus.Subscribe<MessageServiceBusEndpointDispose>( GetLocalPeerNodeName(), ProcessPrivateMessageServiceBusEndpointDispose );
			_serviceBus.Subscribe<MessageNetworkingNodeLost>( ProcessPrivateMessageNetworkingNodeLost );
			_serviceBus.Subscribe<NetworkingNodeDisconnect>( ProcessPrivateNetworkingNodeDisconnect );
			// Derived classes add their subscriptions to the same bus after the base ones.
			SubscribeToMessages( _serviceBus );
		}

		// allow derived classes to override this
		protected virtual void OnServiceBusDisconnected()
		{ }

		private void ProcessPrivateMessageNetworkingNodeLost( IMessageArgs args, MessageNetworkingNodeLost message )
		{
			var peerNaming = new PeerNaming();
			// A lost node not named in ConnectedEndPoint belongs to another connection and is
			// ignored.
			if (!peerNaming.Contains( ConnectedEndPoint, message.Id )) {
				return;
			}
			Logger.Info( "Disconnecting from endpoint: {0}", ConnectedEndPoint );
			if (_serviceBus != null) {
				_serviceBus.UnSubscribe();
			}

			// Clearing this means a later SendNodeDisconnect sends nothing.
			ConnectedEndPoint = null;
			OnServiceBusDisconnected();
		}

		private void ProcessPrivateNetworkingNodeDisconnect( IMessageArgs args, NetworkingNodeDisconnect message )
		{
			// Did our connection send this?  If not, then ignore it
			if (!args.Sender.Equals( ConnectedEndPoint )) {
				return;
			}
			Logger.Info( "Disconnecting from endpoint: {0}", ConnectedEndPoint );
			if (_serviceBus != null) {
				_serviceBus.UnSubscribe();
			}

			ConnectedEndPoint = null;
			OnServiceBusDisconnected();
		}

		private void ProcessPrivateMessageServiceBusEndpointDispose( IMessageArgs args, MessageServiceBusEndpointDispose message )
		{
			// An exact string match is needed; a dispose for any other endpoint is ignored.
			if (message.EndpointName != ConnectedEndPoint) {
				return;
			}
			Logger.Info( "Disconnecting from endpoint: {0}", ConnectedEndPoint );
			if (_serviceBus != null) {
				_serviceBus.UnSubscribe();
			}
			ConnectedEndPoint = null;
			OnServiceBusDisconnected();
		}

		protected abstract object CreateSuccessfulConnectResponse();

		protected abstract void SubscribeToMessages( IServiceBus serviceBus );

		#endregion

		#region IDisposable Implementation

		public void Dispose()
		{
			Dispose( true );
		}

		protected virtual void Dispose( bool dispose )
		{
			// After the first disposing call, repeated calls do nothing; the disconnect is sent
			// before the bus is disposed.
			if (!_disposed && dispose && ( _serviceBus != null )) {
				SendNodeDisconnect();
				_serviceBus.Dispose();
				_serviceBus = null;
			}

			// Set even when dispose is false, so a later Dispose() will not release the bus.
			_disposed = true;

		}

		protected bool HasServiceBus {
			get {
				return _serviceBus != null;
			}
		}

		#endregion
	}
}
