/*
 * Bridges one tag-writer device to one remote endpoint. Requests that arrive on the writer's own
 * bus endpoint go to the device-side bus, and device messages are sent back to the connected
 * endpoint. The writer is free until ConnectToEndpoint records an endpoint, subscribes and
 * activates both buses. Any of three disconnect notices for that endpoint unsubscribes,
 * deactivates the device and clears the endpoint. Tag-data writes run an await chain on the device
 * bus, while data and scout requests rely on one ten-second timer whose error callback fires
 * unless a device message cancels it first.
 */
using System;
using System.Linq;
using System.Threading;
using Elronex.AlphaService.Contracts;
using Elronex.AlphaService.Messages;
using Elronex.AlphaService.Messages.Internal;
using Elronex.AlphaService.Networking.Peer;
using Elronex.AlphaControl; // for NetworkingNodeDisconnect
using Elronex.Device.Contracts;
using Elronex.Device.TagWriter;
using Elronex.Device.TagWriter.Messages;
using Elronex.Library;
using Elronex.ServiceBus;
using NLog;
using ProtoBuf;
using Act = System.Action;

namespace Elronex.AlphaService.Addin.TagWriter
{
	// TagWriter - routing messages between infrastructure (service bus) and device (serial port)
	public class TagWriter : ITagWriter, IDisposable
	{
		private readonly Logger _logger;
		private IServiceBus _serviceBus;
		private ITagWriterServiceBus _device;
		/// <summary>
		/// One-shot timer for the request still waiting on the device; null when nothing is
		/// awaited.
		/// </summary>
		private Timer _timer;
		/// <summary>
		/// Error report to send if the timer fires; it is cleared together with the timer.
		/// </summary>
		private Act _timeoutCallback;

		public TagWriter(string serialNumber, int index, string description, IntPtr handle)
		{
			_logger = NLogManager.GetLogger(GetType(), "TagWriter_" + serialNumber);
			SerialNumber = serialNumber;
			Description = description;
			Index = index;
			Handle = handle;
			var serviceBusEndPoint = ServiceBusEndPointNameHelper.Concat(ServiceBusEndPointNames.TagWriter, serialNumber);
			_serviceBus = ServiceLocator.Instance.Resolve<IServiceBusFactory>().Create(serviceBusEndPoint);
			_device = (ITagWriterServiceBus)ServiceLocator.Instance.Resolve<ITagWriterFactory>().CreateDeviceServiceBus(serialNumber, index);
			// A description equal to TagWriterDevice.DescriptionFirehawkM7, ignoring case, selects
			// TargetDevice.FiehawkM7; any other description selects TargetDevice.TG1257.
			_device.ApplyTargetDevice(TagWriterDevice.DescriptionFirehawkM7.Equals(description, StringComparison.OrdinalIgnoreCase)
										  ? TargetDevice.FiehawkM7
										  : TargetDevice.TG1257);
			// Every message from the device bus goes to ProcessMessagesRoutingFromDevice.
			_device.Subscribe<IExtensible>().Subscribe<IExtensible>(ProcessMessagesRoutingFromDevice);
		}

		/// <summary>
		/// Unlike the first constructor, this one builds the device bus from the supplied device
		/// and applies no target device.
		/// </summary>
		public TagWriter(string serialNumber, int index, string description, IntPtr handle, IDevice device)
		{
			_logger = NLogManager.GetLogger(GetType(), "TagWriter_" + serialNumber);
			SerialNumber = serialNumber;
			Description = description;
			Index = index;
			Handle = handle;
			var serviceBusEndPoint = ServiceBusEndPointNameHelper.Concat(ServiceBusEndPointNames.TagWriter, serialNumber);
			_serviceBus = ServiceLocator.Instance.Resolve<IServiceBusFactory>().Create(serviceBusEndPoint);
			_device = (ITagWriterServiceBus)ServiceLocator.Instance.Resolve<ITagWriterFactory>().CreateDeviceServiceBus(serialNumber, index, device);
			_device.Subscribe<IExtensible>().Subscribe<IExtensible>(ProcessMessagesRoutingFromDevice);
		}

		~TagWriter()
		{
			Dispose();
			_logger.Debug("Finishing");
		}

		#region ITagWriter Members

		public string SerialNumber { get; private set; }
		public string Description { get; private set; }
		public string ConnectedEndPoint { get; private set; }
		public int Index { get; private set; }
		public IntPtr Handle { get; private set; }

		#endregion
		#region IDisposable Members

		/// <summary>
		/// The pending timeout is cancelled first. The disconnect notice is sent before the service
		/// bus is disposed, because sending needs that bus.
		/// </summary>
		public void Dispose()
		{
			_logger.Debug("Disposing");

			if (_timer != null)
			{
				CancelWaitForTimeout();
			}

			if (_device != null)
			{
				_device.Dispose();
				_device = null;
			}

			if (_serviceBus != null)
			{
				SendNodeDisconnect();
				_serviceBus.Dispose();
				_serviceBus = null;
			}
		}

		#endregion

		/// <summary>
		/// The manager calls this while holding its lock, after it has checked that the writer is
		/// free. The Connected reply goes straight from this writer's endpoint to the requester.
		/// </summary>
		public void ConnectToEndpoint(string senderEndpoint)
		{
			ConnectedEndPoint = senderEndpoint;
			_logger.Info("Connected to endpoint: {0}", ConnectedEndPoint);
			SubscribeServiceBus();

			_device.IsActive = true;
			_serviceBus.IsActive = true;

			var response = new MessageQueueItem
							   {
								   ReceiverEndpoint = senderEndpoint,
								   SenderEndpoint = _serviceBus.Endpoint,
								   Message = new ConnectToTagWriterResponse
												 {
													 serial_id = SerialNumber,
													 state = ConnectToDeviceState.Connected
												 }
							   };
			_serviceBus.Send(response);
		}

		private string GetLocalPeerNodeName()
		{
			var peers = new PeerNaming();
			// The first name that PeerNaming splits out of the connected endpoint is used as the
			// filter when subscribing to endpoint-dispose notices.
			return peers.SplitNames(ConnectedEndPoint).First();
		}

		private void SendNodeDisconnect()
		{
			try
			{
				// With no connected endpoint, there is no one to notify. Exceptions are swallowed
				// so that a failed send does not interrupt Dispose.
				if (_serviceBus != null && ConnectedEndPoint != null)
				{
					_serviceBus.Send(new MessageQueueItem
										 {
											 ReceiverEndpoint = ConnectedEndPoint,
											 SenderEndpoint = _serviceBus.Endpoint,
											 Message = new NetworkingNodeDisconnect { node_id = _serviceBus.Endpoint }
										 });
				}
			}
			catch
			{
				// do nothing
			}
		}

		private void SubscribeServiceBus()
		{
			// The node-lost and node-disconnect subscriptions take no filter, and their handlers
			// check the endpoint themselves. Data and scout requests are filtered by the connected
			// endpoint.
			_serviceBus.Subscribe<MessageServiceBusEndpointDispose>(GetLocalPeerNodeName(), ProcessPrivateMessageServiceBusEndpointDispose)
				.Subscribe<MessageNetworkingNodeLost>(ProcessPrivateMessageNetworkingNodeLost)
				.Subscribe<NetworkingNodeDisconnect>(ProcessPrivateNetworkingNodeDisconnect)
				.Subscribe<AlphaTagDataRequest>(ConnectedEndPoint, ProcessPrivateMessageAlphaTagDataRequest)
				.Subscribe<ITagWriterAlphaTagMessageData>(ConnectedEndPoint, ProcessPrivateAlphaTagMessageData)
				.Subscribe<ITagWriterAlphaScoutMessageData>(ConnectedEndPoint, ProcessPrivateAlphaScoutMessageData);
		}

		private void ProcessPrivateMessageNetworkingNodeLost(IMessageArgs args, MessageNetworkingNodeLost message)
		{
			// A lost node matters only if PeerNaming finds its id inside the connected endpoint
			// name.
			if (!new PeerNaming().Contains(ConnectedEndPoint, message.Id))
				return;

			_logger.Info("Disconnecting from endpoint: {0}", ConnectedEndPoint);

			if (_serviceBus != null)
			{
				_serviceBus.UnSubscribe();
			}

			if (_device != null)
			{
				_device.IsActive = false;
			}

			// Clearing the endpoint is what makes the manager report this writer as free again.
			ConnectedEndPoint = null;
		}

		private void ProcessPrivateNetworkingNodeDisconnect(IMessageArgs args, NetworkingNodeDisconnect message)
		{
			// Only a disconnect sent by the connected endpoint itself releases the writer.
			if (!args.Sender.Equals(ConnectedEndPoint))
				return;

			_logger.Info("Disconnecting from endpoint: {0}", ConnectedEndPoint);

			if (_serviceBus != null)
			{
				_serviceBus.UnSubscribe();
			}

			if (_device != null)
			{
				_device.IsActive = false;
			}

			ConnectedEndPoint = null;
		}

		private void ProcessPrivateMessageServiceBusEndpointDispose(IMessageArgs args, MessageServiceBusEndpointDispose message)
		{
			// Only disposal of the connected endpoint itself releases the writer.
			if (message.EndpointName != ConnectedEndPoint)
				return;

			_logger.Info("Disconnecting from endpoint: {0}", ConnectedEndPoint);

			if (_serviceBus != null)
			{
				_serviceBus.UnSubscribe();
			}

			if (_device != null)
			{
				_device.IsActive = false;
			}

			ConnectedEndPoint = null;
		}

		private void ProcessPrivateAlphaTagMessageData(IMessageArgs args, ITagWriterAlphaTagMessageData message)
		{
			if (_device != null)
			{
				if (args.IsFor == Receiver.Me || args.Source == ConnectedEndPoint)
				{
					// This is a two-step write. The first device reply, awaited for up to 30
					// seconds, must be a device response, which is forwarded as it is, or must
					// equal the sent data. An AlphaTagDataRequest then follows, and its reply must
					// equal the first reply. A timeout reports InternalError, a different first
					// reply reports InvalidBoardResponce, a different second reply reports
					// ValidationDataVerificationFailed, and a match reports Ok.
					_device.Message.Await<object>(TimeSpan.FromSeconds(30)).ExecuteAsync((responseArgs, response) =>
					{
						if (response == null)
						{
							// 'response' is null, after waiting for awaited message; timeout occurs => device returned invalid response
							ProcessMessagesRoutingFromDevice(null, new TagWriterDeviceResponse { error_code = TagWriterDeviceResponse.ErrorCode.InternalError });
							return;
						}

						if (response is TagWriterDeviceResponse)
						{
							ProcessMessagesRoutingFromDevice(null, response);
							return;
						}

						if (!message.Equals(response))
						{
							ProcessMessagesRoutingFromDevice(null, new TagWriterDeviceResponse { error_code = TagWriterDeviceResponse.ErrorCode.InvalidBoardResponce });
							return;
						}

						_device.Message.Await<object>(TimeSpan.FromSeconds(30)).ExecuteAsync((validationArgs, validation) =>
							{
								if (validation == null)
								{
									// 'response' is null, after waiting for awaited message; timeout occurs => device returned invalid response
									ProcessMessagesRoutingFromDevice(null, new TagWriterDeviceResponse { error_code = TagWriterDeviceResponse.ErrorCode.InternalError });
									return;
								}

								if (validation is TagWriterDeviceResponse)
								{
									ProcessMessagesRoutingFromDevice(null, validation);
									return;
								}

								if (!validation.Equals(response))
								{
									ProcessMessagesRoutingFromDevice(null, new TagWriterDeviceResponse { error_code = TagWriterDeviceResponse.ErrorCode.ValidationDataVerificationFailed });
									return;
								}

								ProcessMessagesRoutingFromDevice(null, new TagWriterDeviceResponse { error_code = TagWriterDeviceResponse.ErrorCode.Ok });
							}).Send(new AlphaTagDataRequest());
					}).Send(message);
				}
			}
		}

		private void ProcessPrivateMessageAlphaTagDataRequest(IMessageArgs args, AlphaTagDataRequest message)
		{
			if (_device != null && args.IsFor == Receiver.Me && args.Sender == ConnectedEndPoint)
			{
				_logger.Trace("Message received from {0}: {1}", args.Sender, message);
				// The timer is armed with an InternalError report before sending, so a device that
				// never answers still produces a reply. Arming it replaces any earlier wait.
				AsyncWaitForTimeout(() => ProcessMessagesRoutingFromDevice(args, new TagWriterDeviceResponse { error_code = TagWriterDeviceResponse.ErrorCode.InternalError }));
				_device.Send(message);
			}
		}

		private void ProcessPrivateAlphaScoutMessageData(IMessageArgs args, ITagWriterAlphaScoutMessageData message)
		{
			if (_device != null && args.IsFor == Receiver.Me && args.Sender == ConnectedEndPoint)
			{
				_logger.Trace("Message received from {0}: {1}", args.Sender, message);
				// Same pattern, but a timeout reports ScoutMessageSerialNumberMismatch.
				AsyncWaitForTimeout(() => ProcessMessagesRoutingFromDevice(args, new TagWriterDeviceResponse { error_code = TagWriterDeviceResponse.ErrorCode.ScoutMessageSerialNumberMismatch }));
				_device.Send(message);
			}
		}

		private void ProcessMessagesRoutingFromDevice(IMessageArgs args, object message)
		{
			// After Dispose the service bus is null, so device messages are dropped.
			if (_serviceBus != null)
			{
				// Any routed message cancels the pending timeout, not only the awaited reply.
				CancelWaitForTimeout();
				var requestHiError = new MessageQueueItem
										 {
											 Message = message,
											 ReceiverEndpoint = ConnectedEndPoint
										 };
				// With no connected endpoint the receiver is null, and the log shows it as
				// <broadcast>.
				_logger.Trace("Message sent to {0}: {1}", requestHiError.ReceiverEndpoint ?? "<broadcast>", requestHiError.Message);
				_serviceBus.Send(requestHiError);
			}
		}

		private void DoTimerTimeout(object state)
		{
			// The callback is copied first because CancelWaitForTimeout clears the field. The
			// device queue is reset before the error report goes out.
			Act callback = _timeoutCallback;
			_logger.Trace("Timeout occured");
			if (_device != null)
			{
				_device.ResetMessageQueue();
			}
			CancelWaitForTimeout();
			if (callback != null)
			{
				callback();
			}
		}

		private void AsyncWaitForTimeout(Act timeoutCallback)
		{
			if (_timer != null) // cancel previous wait first
			{
				CancelWaitForTimeout();
			}
			_timeoutCallback = timeoutCallback;
			// Due after 10000 ms with an infinite period, so the timer fires once.
			_timer = new Timer(DoTimerTimeout, null, 10000, Timeout.Infinite);
		}

		private void CancelWaitForTimeout()
		{
			if (_timer != null)
			{
				_timer.Dispose();
				_timer = null;
			}
			_timeoutCallback = null;
		}
	}
}
