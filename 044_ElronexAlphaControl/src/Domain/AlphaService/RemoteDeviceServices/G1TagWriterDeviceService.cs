/*
 * Connects to one G1 tag writer over the service bus and passes its state changes to a subscriber.
 * Connect subscribes for the connect response, arms the base class's timeout and sends a request
 * with the device id to the device's network node. A Success reply records the sending node,
 * activates the bus and subscribes to node loss, disconnect and that node's state changes. Each
 * state message is wrapped in G1TagWriterStateChangedEventArgs and handed to the
 * G1TagWriterStateChanged delegate.
 */
using System;
using System.ComponentModel.Composition;
using Caliburn.Micro;
using Elronex.A2.Core.AlphaPersonalNetwork;
using Elronex.AlphaControl.Domain.Models;
using Elronex.AlphaService.Messages;
using Elronex.AlphaService.Messages.Internal;
using Elronex.Device.G1.TagWriter.Messages;
using Elronex.AlphaControl.Infrastructure.AlphaService.Telemetry;
using Elronex.ServiceBus;

namespace Elronex.AlphaControl.Domain.AlphaService.RemoteDeviceServices
{
    public class G1TagWriterStateChangedEventArgs : EventArgs
    {
        public G1TagWriterStateChanged.DeviceState State { get; private set; }

        public G1TagWriterStateChangedEventArgs(G1TagWriterStateChanged.DeviceState state)
        {
            State = state;
        }
    }

    /// <summary>
    /// NonShared gives each import its own instance, each with a bus named after its device.
    /// </summary>
    [PartCreationPolicy(CreationPolicy.NonShared)]
    [Export(typeof(IG1TagWriterDeviceService))]
    public class G1TagWriterDeviceService : BlockableDeviceServiceBase<G1TagWriterDeviceModel>, IG1TagWriterDeviceService
    {
        [ImportingConstructor]
        public G1TagWriterDeviceService([Import]IAlphaPersonalNetworkService alphaPersonalNetworkService)
            : base(alphaPersonalNetworkService)
        {
            SetTimeout(20000); //20 seconds
        }

        ~G1TagWriterDeviceService()
        {
            Dispose();
        }

        /// <summary>
        /// A settable delegate rather than an event: assigning replaces any earlier handler, and
        /// OnG1StateChanged calls it only when set.
        /// </summary>
        public EventHandler<G1TagWriterStateChangedEventArgs> G1TagWriterStateChanged { get; set; }

        protected override string ServiceBusName
        {
            get
            {
                // The device id in the name gives one bus peer per tag writer.
                return "alphaControl.device.g1TagWriter." + Device.Id.ToString();
            }
        }

        protected override void Connect(Action<TagWriterConnectResult, Exception> completed)
        {
            ServiceBus.Subscribe<ConnectToG1TagWriterResponse>((args, response) =>
            {
                // The whole reply is handled on the UI thread, so the subscriptions and the
                // completed callback run there.
                Execute.OnUIThread(() =>
                {
                CancelWaitForTimeout();
                ServiceBus.UnSubscribe<ConnectToG1TagWriterResponse>();
                try
                {
                        // Any state other than Success is thrown and caught below, so completed
                        // gets ConnectToDeviceFailed with an exception carrying the response's
                        // guid, details and state.
                        if(response.state != ConnectToDeviceState.Success)
                    {
                        throw new AlphaServiceConnectionFailedException(response.guid.ToString(), response.details, response.state) { SerialId = response.guid.ToString() };
                    }
                    // The sender is recorded before subscribing, because state changes are
                    // accepted only from this node.
                    RemoteDeviceNode = args.Sender;
                    ServiceBus.IsActive = true;
                    ServiceBus
                       .Subscribe<MessageNetworkingNodeLost>(HandleMessageNetworkingNodeLost)
                       .Subscribe<NetworkingNodeDisconnect>(HandleNetworkingNodeDisconnect)
                       .Subscribe<G1TagWriterStateChanged>(RemoteDeviceNode, HandleG1StateChanged);

                    completed(TagWriterConnectResult.Success, null);
                }
                catch (Exception e)
                {
                    completed(TagWriterConnectResult.ConnectToDeviceFailed, e);
                }
            });
            });
            // With no reply in time, the response subscription is dropped and Timeout is reported
            // without an exception.
            AsyncWaitForTimeout(() =>
            {
                ServiceBus.UnSubscribe<ConnectToG1TagWriterResponse>();
                completed(TagWriterConnectResult.Timeout, null);
            });

            ServiceBus.Message.To(Device.NetworkNode).Send(new ConnectToG1TagWriterRequest { guid = Device.Id.ToByteArray() });
        }

        private void HandleG1StateChanged(IMessageArgs messageArgs, G1TagWriterStateChanged g1TagWriterStateChanged)
        {
            OnG1StateChanged(g1TagWriterStateChanged.state);
        }

        private void OnG1StateChanged(G1TagWriterStateChanged.DeviceState state)
        {
            if(G1TagWriterStateChanged != null)
            {
                G1TagWriterStateChanged(this, new G1TagWriterStateChangedEventArgs(state));
            }
        }
    }
}
