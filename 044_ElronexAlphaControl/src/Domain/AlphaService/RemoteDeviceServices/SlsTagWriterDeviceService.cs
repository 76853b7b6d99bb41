/*
 * Connects to a remote SLS tag writer identified by its serial id and raises events for its device
 * errors and instrument discovery replies. Connect subscribes to the connect response, arms a
 * timeout, then sends the request to the device's network node. Whichever of the reply or the
 * timeout comes first reports the outcome through the completed callback and removes the response
 * subscription. After a successful reply, the sender is stored as RemoteDeviceNode, and lasting
 * subscriptions send node loss, disconnect, device response and discovery messages to the handlers
 * below. Those handlers raise DeviceError or InstrumentSearchResponse.
 */
using System;
using System.ComponentModel.Composition;
using Elronex.AlphaControl.Domain.Models;
using Elronex.AlphaControl.Infrastructure.AlphaService.Telemetry;
using Elronex.A2.Core.AlphaPersonalNetwork;
using Elronex.AlphaService.Messages.Internal;
using Elronex.Device.TagWriter.Messages;
using Elronex.Device.SLS.TagWriter.Messages;
using Elronex.ServiceBus;
using M1Messages = Elronex.AlphaService.Messages;

namespace Elronex.AlphaControl.Domain.AlphaService.RemoteDeviceServices
{
    /// <summary>
    /// Event data that wraps an SLS discover instrument reply as received.
    /// </summary>
    public class SlsTagWriterInstrumentSearchResponseArgs : EventArgs
    {
        public SlsTagWriterInstrumentSearchResponseArgs(SLSDiscoverInstrumentResponse response)
        {
            this.Response = response;
        }

        public SLSDiscoverInstrumentResponse Response { get; private set; }
    }

    [Export(typeof(ISlsTagWriterDeviceService))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class SlsTagWriterDeviceService : BlockableDeviceServiceBase<SlsTagWriterDeviceModel>, ISlsTagWriterDeviceService
    {
        /// <summary>
        /// Settable delegate properties: assignment replaces existing handlers, while += adds to
        /// them through get and set.
        /// </summary>
        public EventHandler<TagWriterDeviceErrorArgs> DeviceError { get; set; }
        public EventHandler<SlsTagWriterInstrumentSearchResponseArgs> InstrumentSearchResponse { get; set; }

        [ImportingConstructor]
        public SlsTagWriterDeviceService([Import] IAlphaPersonalNetworkService alphaPersonalNetworkService)
            : base(alphaPersonalNetworkService)
        {
        }

        ~SlsTagWriterDeviceService()
        {
            Dispose();
        }

        protected override string ServiceBusName
        {
            // Prefix plus serial id, so each SLS tag writer instance has its own bus name.
            get { return "alphaControl.device.slsTagWriter." + Device.SerialId.ToString(); }
        }

        protected override void Connect(Action<TagWriterConnectResult, Exception> completed)
        {
            // The subscription must exist before the request goes out, or a fast reply would be
            // lost.
            ServiceBus.Subscribe((IMessageArgs args, M1Messages.ConnectToSLSTagWriterResponse response) =>
            {
                Caliburn.Micro.Execute.OnUIThread(() =>
                {
                    // Cancels the wait and unsubscribes first, so only the first connect reply is
                    // handled.
                    CancelWaitForTimeout();
                    ServiceBus.UnSubscribe<M1Messages.ConnectToSLSTagWriterResponse>();

                    try
                    {
                        // Any state except SUCCESS throws AlphaServiceConnectionFailedException
                        // with the serial id, details and state, and the catch below reports it as
                        // ConnectToDeviceFailed.
                        if (response.state != M1Messages.ConnectToDeviceState.SUCCESS)
                        {
                            throw new AlphaServiceConnectionFailedException(response.serial_id, response.details, response.state)
                            {
                                SerialId = response.serial_id
                            };
                        }

                        // The node that answered becomes the target for later device traffic.
                        RemoteDeviceNode = args.Sender;

                        // Lasting subscriptions: node loss and disconnect go to shared handlers,
                        // device responses go to error filtering, and discovery replies go to
                        // InstrumentSearchResponse.
                        ServiceBus.
                        Subscribe((IMessageArgs _args, MessageNetworkingNodeLost _message) => HandleMessageNetworkingNodeLost(_args, _message)).
                        Subscribe((IMessageArgs _args, NetworkingNodeDisconnect _message) => HandleNetworkingNodeDisconnect(_args, _message)).
                        Subscribe((IMessageArgs _args, TagWriterDeviceResponse _message) => HandleTagWriterDeviceResponse(_args, _message)).
                        Subscribe((IMessageArgs _args, SLSDiscoverInstrumentResponse _message) => HandleSlsDiscoverInstrumentResponse(_args, _message));

                        // Success is reported only once all lasting subscriptions are registered.
                        completed(TagWriterConnectResult.Success, null);
                    }
                    catch (Exception ex)
                    {
                        // Any exception thrown above, including the state check, is passed on with
                        // ConnectToDeviceFailed.
                        completed(TagWriterConnectResult.ConnectToDeviceFailed, ex);
                    }
                });
            });

            // If no reply arrives in time, the response subscription is removed and Timeout is
            // reported with a null exception.
            AsyncWaitForTimeout(() =>
            {
                ServiceBus.UnSubscribe<M1Messages.ConnectToSLSTagWriterResponse>();
                completed(TagWriterConnectResult.Timeout, null);
            });

            // The request is sent last and carries the serial id as text.
            ServiceBus.
                    Message.
                    To(Device.NetworkNode).
                    Send(new M1Messages.ConnectToSLSTagWriterRequest()
                    {
                        serial_id = Device.SerialId.ToString()
                    });
        }

        /// <summary>
        /// Identifies the service by its serial id.
        /// </summary>
        public override string ToString()
        {
            return Device.SerialId.ToString();
        }

        private void HandleSlsDiscoverInstrumentResponse(IMessageArgs args, SLSDiscoverInstrumentResponse message)
        {
            OnInstrumentSearchResponse(message);
        }

        private void HandleTagWriterDeviceResponse(IMessageArgs args, TagWriterDeviceResponse message)
        {
            // NO_ERROR responses are ignored; every other code is raised as DeviceError.
            if (message.error_code != TagWriterDeviceResponse.ErrorCode.NO_ERROR)
            {
                OnDeviceError(message.error_code);
            }

        }

        private void OnInstrumentSearchResponse(SLSDiscoverInstrumentResponse message)
        {
            // Nothing happens when no handler is attached.
            if (InstrumentSearchResponse != null)
            {
                // The discovery message is passed on as received, with no substitution.
                InstrumentSearchResponse(this, new SlsTagWriterInstrumentSearchResponseArgs(message));
            }
        }

        private void OnDeviceError(TagWriterDeviceResponse.ErrorCode errorCode)
        {
            if (DeviceError != null)
            {
                // Wraps the error code in TagWriterDeviceErrorArgs for subscribers.
                DeviceError(this, new TagWriterDeviceErrorArgs(errorCode));
            }
        }
    }
}
