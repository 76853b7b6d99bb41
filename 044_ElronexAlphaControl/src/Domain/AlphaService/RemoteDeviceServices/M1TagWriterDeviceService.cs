/*
 * Connects to a remote M1 tag writer identified by its serial id and turns its device messages
 * into two events. DeviceError fires for non-zero error codes, and InstrumentSearchResponse fires
 * for tag discovery replies. Connect subscribes for the response, arms a timeout, then sends the
 * request. The first of the response or the timeout reports through the completed callback and
 * removes the response subscription. On success the sender becomes RemoteDeviceNode, and lasting
 * subscriptions route node loss, disconnects, device responses and discovery replies to handlers.
 */
using System;
using System.ComponentModel.Composition;
using Elronex.ServiceBus;
using M1Messages = Elronex.AlphaService.Messages;
using Elronex.Device.TagWriter.Messages;
using Elronex.Device.SLS.TagWriter.Messages;
using Elronex.AlphaService.Messages.Internal;
using Elronex.AlphaControl.Infrastructure.AlphaService.Telemetry;
using Elronex.AlphaControl.Domain.Models;
using Elronex.A2.Core.AlphaPersonalNetwork;

namespace Elronex.AlphaControl.Domain.AlphaService.RemoteDeviceServices
{
	/// <summary>
	/// Event data that carries the search tag response taken from a discovery reply.
	/// </summary>
	public class M1TagWriterInstrumentSearchResponseArgs : EventArgs
	{
		public M1TagWriterInstrumentSearchResponseArgs(TWN4SearchTagResponse response)
		{
			this.Response = response;
		}

		public TWN4SearchTagResponse Response { get; private set; }
	}

	[Export(typeof(IM1TagWriterDeviceService))]
	[PartCreationPolicy(CreationPolicy.NonShared)]
	public class M1TagWriterDeviceService : BlockableDeviceServiceBase<M1TagWriterDeviceModel>, IM1TagWriterDeviceService
	{
		/// <summary>
		/// Events are exposed as settable delegate properties; assigning one replaces earlier
		/// handlers, while += combines them through get and set.
		/// </summary>
		public EventHandler<TagWriterDeviceErrorArgs> DeviceError { get; set; }
		public EventHandler<M1TagWriterInstrumentSearchResponseArgs> InstrumentSearchResponse { get; set; }

		[ImportingConstructor]
        public M1TagWriterDeviceService([Import] IAlphaPersonalNetworkService alphaPersonalNetworkService)
            : base(alphaPersonalNetworkService)
		{
		}

		~M1TagWriterDeviceService()
		{
			Dispose();
		}

		protected override string ServiceBusName
		{
			// The bus name is a fixed prefix plus the serial id, one per tag writer.
			get { return "alphaControl.device.m1TagWriter." + Device.SerialId.ToString(); }
		}

		protected override void Connect(Action<TagWriterConnectResult, Exception> completed)
		{
            // Subscribed before the request is sent, so an immediate reply is still caught.
            ServiceBus.Subscribe((IMessageArgs args, M1Messages.ConnectToM1TagWriterResponse response) =>
			{
                Caliburn.Micro.Execute.OnUIThread(() =>
                {
                    // Stops the pending timeout and removes this one-shot subscription before the
                    // result is handled.
                    CancelWaitForTimeout();
                    ServiceBus.UnSubscribe<M1Messages.ConnectToM1TagWriterResponse>();

                    try
                    {
                        // A state other than SUCCESS throws with the serial id, details and state;
                        // the catch turns it into ConnectToDeviceFailed with that exception.
                        if (response.state != M1Messages.ConnectToDeviceState.SUCCESS)
                        {
                            throw new AlphaServiceConnectionFailedException(response.serial_id, response.details, response.state)
                            {
                                SerialId = response.serial_id
                            };
                        }

                        // The replying node is kept as the device node for later messages.
                        RemoteDeviceNode = args.Sender;

                        ServiceBus.
                        Subscribe((IMessageArgs _args, MessageNetworkingNodeLost _message) => HandleMessageNetworkingNodeLost(_args, _message)).
                        Subscribe((IMessageArgs _args, NetworkingNodeDisconnect _message) => HandleNetworkingNodeDisconnect(_args, _message)).
                        Subscribe((IMessageArgs _args, TagWriterDeviceResponse _message) => HandleTagWriterDeviceResponse(_args, _message)).
                        Subscribe((IMessageArgs _args, M1DiscoverTagResponse _message) => HandleM1DiscoverTagResponse(_args, _message));

                        // Reached only after all lasting subscriptions are added.
                        completed(TagWriterConnectResult.Success, null);
                    }
                    catch (Exception ex)
                    {
                        completed(TagWriterConnectResult.ConnectToDeviceFailed, ex);
                    }
                });
			});

			// On timeout the response subscription is removed and Timeout is reported without an
			// exception.
			AsyncWaitForTimeout(() =>
			{
				ServiceBus.UnSubscribe<M1Messages.ConnectToM1TagWriterResponse>();
				completed(TagWriterConnectResult.Timeout, null);
			});

			// Sent last, after the handler and timeout are in place; the request carries the
			// serial id as text.
			ServiceBus.
					Message.
					To(Device.NetworkNode).
					Send(new M1Messages.ConnectToM1TagWriterRequest()
					{
						serial_id = Device.SerialId.ToString()
					});
		}

		/// <summary>
		/// Identifies the service by its device serial id.
		/// </summary>
		public override string ToString()
		{
			return Device.SerialId.ToString();
		}

		private void HandleM1DiscoverTagResponse(IMessageArgs args, M1DiscoverTagResponse message)
		{
			OnInstrumentSearchResponse(message);
		}

		private void HandleTagWriterDeviceResponse(IMessageArgs args, TagWriterDeviceResponse message)
		{
			// Responses with NO_ERROR raise nothing; only other codes reach DeviceError.
			if (message.error_code != TagWriterDeviceResponse.ErrorCode.NO_ERROR)
			{
				OnDeviceError(message.error_code);
			}
		}

		private void OnInstrumentSearchResponse(M1DiscoverTagResponse message)
		{
			// Nothing is raised when no handler is attached.
			if (InstrumentSearchResponse != null)
			{
				// A null search_tag_response is replaced by a new response with result false, so
				// handlers always receive a non-null Response.
				InstrumentSearchResponse(this, new M1TagWriterInstrumentSearchResponseArgs(
					message.search_tag_response ?? new TWN4SearchTagResponse()
					{
						result = false,
					}));
			}
		}

		private void OnDeviceError(TagWriterDeviceResponse.ErrorCode errorCode)
		{
			if (DeviceError != null)
			{
				// Passes the raw error code to subscribers inside TagWriterDeviceErrorArgs.
				DeviceError(this, new TagWriterDeviceErrorArgs(errorCode));
			}
		}
	}
}
