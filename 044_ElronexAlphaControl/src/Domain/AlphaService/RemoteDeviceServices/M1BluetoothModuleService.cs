/*
 * Connects to a remote Bluetooth module over the service bus and, once connected, listens for its
 * log and node-status messages. Connect first subscribes for the one-shot connect response, then
 * arms a timeout, then sends the request to the device's network node. Whichever of the response
 * or the timeout comes first reports the outcome through the completed callback and removes the
 * response subscription. A successful response records the sender as RemoteDeviceNode before the
 * lasting subscriptions are added.
 */
using System;
using System.ComponentModel.Composition;
using Elronex.Device.M1.Bt.Messages;
using M1Messages = Elronex.AlphaService.Messages;
using Elronex.ServiceBus;
using Elronex.AlphaService.Messages.Internal;
using Elronex.AlphaControl.Infrastructure.AlphaService.Telemetry;
using Elronex.AlphaControl.Domain.Models;
using Elronex.AlphaService.Contracts;

namespace Elronex.AlphaControl.Domain.AlphaService.RemoteDeviceServices
{
	[Export(typeof(IBluetoothModuleDeviceService))]
	[PartCreationPolicy(CreationPolicy.NonShared)]
	public class M1BluetoothModuleService : M1BluetoothBaseService<BluetoothModuleModel>, IBluetoothModuleDeviceService
	{
		public bool DontSetTime { get; set; } = false;

		[ImportingConstructor]
		public M1BluetoothModuleService(IServiceBusFactory serviceBusFactory)
			: base(serviceBusFactory)
		{
            // Sets the timeout value to 60000 at construction, so it is in place before any
            // Connect call starts waiting.
            SetTimeout(60000);
		}

		~M1BluetoothModuleService()
		{
			// The finalizer also calls Dispose.
			Dispose();
		}

		protected override string ServiceBusName
		{
			// Joins a fixed prefix with the device Id string, so each module instance gets its own
			// bus name.
			get { return "alphaControl.device.bluetoothModule." + Device.Id.ToString(); }
		}

		protected override void Connect(Action<TagWriterConnectResult, Exception> completed)
		{
            // Subscribed before the request is sent, so a response that arrives at once is not
            // missed.
            ServiceBus.Subscribe((IMessageArgs args, M1Messages.ConnectToM1BluetoothModuleResponse response) =>
			{
                Caliburn.Micro.Execute.OnUIThread(() =>
                {
                    // Cancels the pending timeout and drops this subscription, so any later
                    // connect response is ignored.
                    CancelWaitForTimeout();
                    ServiceBus.UnSubscribe<M1Messages.ConnectToM1BluetoothModuleResponse>();

                    try
                    {
                        // Any state other than SUCCESS becomes an
                        // AlphaServiceConnectionFailedException with the guid text, details and
                        // state, which the catch below reports as ConnectToDeviceFailed.
                        if (response.state != M1Messages.ConnectToDeviceState.SUCCESS)
                        {
                            throw new AlphaServiceConnectionFailedException(response.guid.ToString(), response.details,
                                response.state) { SerialId = response.guid.ToString() };
                        }

                        // The node that replied becomes the device node for later traffic.
                        RemoteDeviceNode = args.Sender;

                        // These lasting subscriptions route node loss, disconnects and log info,
                        // data and completion messages to their handlers.
                        ServiceBus.
                        Subscribe((IMessageArgs _args, MessageNetworkingNodeLost _message) => HandleMessageNetworkingNodeLost(_args, _message)).
                        Subscribe((IMessageArgs _args, NetworkingNodeDisconnect _message) => HandleNetworkingNodeDisconnect(_args, _message)).
                        Subscribe((IMessageArgs _args, M1BluetoothLogInfoResponse _message) => HandleLogInfoResponse(_args, _message)).
                        Subscribe((IMessageArgs _args, M1BluetoothLogCompleted _message) => HandleCompletedResponse(_args, _message)).
                        Subscribe((IMessageArgs _args, M1BluetoothLogDataResponse _message) => HandleLogDataResponse(_args, _message));

                        // Success is reported only after every subscription above is in place.
                        completed(TagWriterConnectResult.Success, null);
                    }
                    catch (Exception ex)
                    {
                        completed(TagWriterConnectResult.ConnectToDeviceFailed, ex);
                    }
                });
			});

			// If the wait ends first, the response subscription is removed and Timeout is reported
			// with no exception.
			AsyncWaitForTimeout(() =>
			{
				ServiceBus.UnSubscribe<M1Messages.ConnectToM1BluetoothModuleResponse>();
				completed(TagWriterConnectResult.Timeout, null);
			});

			ServiceBus
					.Message
					.To(Device.NetworkNode)
					.Send(new M1Messages.ConnectToM1BluetoothModuleRequest() { guid = Device.Id.ToByteArray() });
		}
	}
}
