/*
 * Connects the app to a remote tag writer device over its own service bus and passes device error
 * codes back to the app. The base class's public Connect sets Device, creates the bus and then
 * calls the Connect override here. That override subscribes for the connect response, arms the
 * base timeout and sends the request; whichever of the reply or the timeout comes first reports
 * the result. A successful reply fixes the remote node and subscribes the disconnect handlers and
 * the device-response handler, which raises DeviceError for any code other than NoError.
 */
namespace Elronex.AlphaControl.Domain.AlphaService.RemoteDeviceServices
{
    using System;
    using System.ComponentModel.Composition;
    using Elronex.AlphaService.Messages;
    using Models;
    using Elronex.A2.Core.AlphaPersonalNetwork;
    using Elronex.AlphaControl.Infrastructure.AlphaService.Telemetry;
    using Elronex.AlphaService.Messages.Internal;
    using Elronex.AlphaService.Networking.Peer;
    using Elronex.AlphaService.Telemetry.AlphaControl;
    using Elronex.Device.TagWriter.Messages;
    using ServiceBus;
    using static Caliburn.Micro.Execute;

    [PartCreationPolicy(CreationPolicy.NonShared)]
    [Export(typeof(IAlphaTagWriterDeviceService))]
    public class AlphaTagWriterDeviceService : BlockableDeviceServiceBase<AlphaTagWriterDeviceModel>,
        IAlphaTagWriterDeviceService
    {
        #region Properties

        public EventHandler<TagWriterDeviceErrorArgs> DeviceError { get; set; }

        #endregion

        #region Constructors and Destructors

        [ImportingConstructor]
        public AlphaTagWriterDeviceService([Import] IAlphaPersonalNetworkService alphaPersonalNetworkService)
            : base(alphaPersonalNetworkService)
        {
        }

        /// <summary>
        /// Calling Dispose from here is harmless when it has already run, because the base Dispose
        /// returns at once once its _disposed flag is set.
        /// </summary>
        ~AlphaTagWriterDeviceService()
        {
            Dispose();
        }

        #endregion

        #region Methods

        /// <summary>
        /// This property reads Device, so it is only valid once the base Connect has assigned the
        /// device, which it does just before creating the bus under this name.
        /// </summary>
        protected override string ServiceBusName => "alphaControl.device.alphaTagWriter." + Device.SerialId;


        protected override void Connect(Action<TagWriterConnectResult, Exception> completed)
        {
            // The reply is handled on the UI thread. The timeout is cancelled first so the timeout
            // callback cannot also invoke completed for the same attempt.
            ServiceBus.Subscribe<ConnectToTagWriterResponse>(
                (args, response) => Caliburn.Micro.Execute.OnUIThread(
                    () =>
                    {
                        CancelWaitForTimeout();
                        ServiceBus.UnSubscribe<ConnectToTagWriterResponse>();
                        try
                        {
                            // Any state other than Connected is turned into an exception that the
                            // catch below catches. The caller then gets ConnectToDeviceFailed
                            // together with that exception rather than a success.
                            if (response.state != ConnectToDeviceState.Connected)
                            {
                                throw new
                                    AlphaServiceConnectionFailedException(response.serial_id,
                                            response.details,
                                            response.state)
                                    { SerialId = response.serial_id };
                            }

                            // The replying sender becomes RemoteDeviceNode. The base Send methods
                            // address this node, and the node-lost and disconnect handlers compare
                            // against it.
                            RemoteDeviceNode = args.Sender;

                            // These subscriptions exist only after a successful connect, so
                            // disconnects and device errors are not observed before then.
                            ServiceBus.Subscribe<MessageNetworkingNodeLost>(HandleMessageNetworkingNodeLost)
                                .Subscribe<NetworkingNodeDisconnect>(HandleNetworkingNodeDisconnect)
                                .Subscribe<TagWriterDeviceResponse>(HandleTagWriterDeviceResponse);
                            completed.Invoke(TagWriterConnectResult.Success, null);
                        }
                        catch (Exception ex)
                        {
                            completed.Invoke(TagWriterConnectResult.ConnectToDeviceFailed, ex);
                        }
                    }));

            // The wait is armed after the subscription and before the send. On timeout it drops
            // the response subscription, so a late reply is no longer handled, and reports Timeout
            // with no exception.
            AsyncWaitForTimeout(
                () =>
                {
                    ServiceBus.UnSubscribe<ConnectToTagWriterResponse>();
                    completed.Invoke(TagWriterConnectResult.Timeout, null);
                });

            // The request goes to the device's network node because RemoteDeviceNode is still null
            // at this point.
            ServiceBus.Message
                .To(Device.NetworkNode)
                .Send(
                    new ConnectToTagWriterRequest
                    {
                        serial_id = Device.SerialId
                    });
        }

        public override string ToString()
        {
            return Device.SerialId;
        }

        #endregion

        #region Methods

        private void HandleTagWriterDeviceResponse(IMessageArgs args, TagWriterDeviceResponse message)
        {
            // Responses carrying NoError are ignored, so only failures reach DeviceError.
            if (message.error_code != TagWriterDeviceResponse.ErrorCode.NoError)
            {
                OnDeviceError(message.error_code);
            }
        }

        private void OnDeviceError(TagWriterDeviceResponse.ErrorCode errorCode)
        {
            // With no handler assigned, the error is silently dropped.
            DeviceError?.Invoke(this, new TagWriterDeviceErrorArgs(errorCode));
        }

        #endregion
    }
}
