/*
 * Connects to a G1 Bluetooth module, addressed by the Guid in Device.Id, and enables the
 * log-download handlers of the G1 base service. The constructor raises the wait to 60000, and that
 * single value then governs both the connect wait and download waits. Connect follows the usual
 * pattern: subscribe for the reply, arm the timeout and then send. A successful reply fixes the
 * remote node and subscribes the disconnect handlers together with the handlers for the
 * table-of-contents, completed and page replies.
 */
using System.ComponentModel.Composition;
using Elronex.AlphaControl.Domain.Models;
using Elronex.AlphaService.Contracts;
using Elronex.AlphaService.Messages;
using Elronex.AlphaControl.Infrastructure.AlphaService.Telemetry;
using Elronex.AlphaService.Messages.Internal;
using Elronex.AlphaService.Networking.Peer;
using Elronex.AlphaService.Telemetry.AlphaControl;
using Elronex.Device.G1.Bt.Messages;
using Elronex.ServiceBus;
using static Caliburn.Micro.Execute;

namespace Elronex.AlphaControl.Domain.AlphaService.RemoteDeviceServices
{
    [PartCreationPolicy(CreationPolicy.NonShared)]
    [Export(typeof(IBluetoothModuleDeviceService))]
    public class G1BluetoothModuleService : G1BluetoothBaseService<BluetoothModuleModel>, IG1BluetoothModuleDeviceService
    {
        #region Constructors and Destructors

        [ImportingConstructor]
        public G1BluetoothModuleService(IServiceBusFactory serviceBusFactory)
            : base(serviceBusFactory)
        {
            // Replaces the base default of 10 * 1000, and applies to every later wait on this
            // instance.
            SetTimeout(60000);
        }

        ~G1BluetoothModuleService()
        {
            Dispose();
        }

        #endregion

        #region Methods

        /// <summary>
        /// The bus name uses Device.Id, so each module Guid gets its own bus.
        /// </summary>
        protected override string ServiceBusName => "alphaControl.device.bluetoothModule." + Device.Id;


        protected override void Connect(System.Action<TagWriterConnectResult, System.Exception> completed)
        {
            ServiceBus.Subscribe<ConnectToG1BluetoothModuleResponse>(
                (args, response) => Caliburn.Micro.Execute.OnUIThread(
                    () =>
                    {
                        // Cancelling the timeout first stops the timeout callback from also
                        // reporting this attempt.
                        CancelWaitForTimeout();
                        ServiceBus.UnSubscribe<ConnectToG1BluetoothModuleResponse>();
                        try
                        {
                            // A failure is reported with the module Guid, as a string, in place of
                            // a serial id.
                            if (response.state != ConnectToDeviceState.Connected)
                            {
                                throw new
                                    AlphaServiceConnectionFailedException(response.guid.ToString(),
                                            response.details,
                                            response.state)
                                {
                                    SerialId = response.guid.ToString()
                                };
                            }

                            // From here on, downloads and cancels are sent to this sender.
                            RemoteDeviceNode = args.Sender;

                            // Log replies are only routed after this point, so downloads must
                            // start after a successful connect.
                            ServiceBus.Subscribe<MessageNetworkingNodeLost>(HandleMessageNetworkingNodeLost)
                                .Subscribe<NetworkingNodeDisconnect>(HandleNetworkingNodeDisconnect)
                                .Subscribe<G1BluetoothLogToCResponse>(HandleToCResponse)
                                .Subscribe<G1BluetoothLogCompleted>(HandleCompletedResponse)
                                .Subscribe<G1BluetoothLogPageResponse>(HandlePageResponse);
                            completed.Invoke(TagWriterConnectResult.Success, null);
                        }
                        catch (System.Exception ex)
                        {
                            completed.Invoke(TagWriterConnectResult.ConnectToDeviceFailed, ex);
                        }
                    }));

            // On timeout the response subscription is removed and Timeout is reported with no
            // exception.
            AsyncWaitForTimeout(
                () =>
                {
                    ServiceBus.UnSubscribe<ConnectToG1BluetoothModuleResponse>();
                    completed.Invoke(TagWriterConnectResult.Timeout, null);
                });

            // The request carries the module Guid as bytes and goes to Device.NetworkNode, because
            // RemoteDeviceNode is not yet known.
            ServiceBus.Message
                .To(Device.NetworkNode)
                .Send(
                    new ConnectToG1BluetoothModuleRequest
                    {
                        guid = Device.Id.ToByteArray()
                    });
        }
        #endregion
    }
}
