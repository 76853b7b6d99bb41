/*
 * Drives one cloud registration as a Caliburn coroutine. Execute publishes the modal dialog in its
 * registering state, then sends a RegisterNodeInCloudRequest over a service bus made for this
 * routine and awaits the reply. The reply is handled on the UI thread: it is stored and switches
 * the dialog to success or to a mapped error. The routine completes only when the user closes the
 * dialog. Afterwards UpdateCloudService can copy the result, and Dispose releases the bus and the
 * dialog.
 */
using System;
using System.ComponentModel.Composition;
using System.Linq;
using Caliburn.Micro;
using Elronex.A2.Core.AlphaPersonalNetwork;
using Elronex.AlphaControl.Application.Messages;
using Elronex.AlphaControl.Application.ViewModels.Cloud;
using Elronex.AlphaControl.Application.ViewModels.Dialogs;
using Elronex.AlphaControl.Infrastructure.AlphaService.Cloud;
using Elronex.AlphaService.Messages.Cloud;
using Elronex.AlphaService.Networking.Peer;
using Elronex.ServiceBus;

namespace Elronex.AlphaControl.Application.Coroutines
{
    /// <summary>
    /// Registers the service node with the cloud: shows the registering dialog, sends the code to
    /// the node's cloud connection and completes when the user closes the dialog with the result.
    /// </summary>
    public class CloudConnectionRegisterRoutine : RoutineBase, ICloudConnectionRegisterRoutine
    {
        /// <summary>
        /// Sixty seconds is how long the request awaits the node's RegisterNodeInCloudResponse.
        /// </summary>
        private static readonly TimeSpan ResponseTimeout = TimeSpan.FromSeconds(60);
        private readonly IAlphaPersonalNetworkService _alphaPersonalNetwork;
        private readonly IServiceBus _serviceBus;
        private readonly string _networkNode;
        private readonly string _code;
        private CloudConnectionRegisterDialogViewModel _dialog;
        /// <summary>
        /// This stays null until ProcessResponse runs; Succeeded and UpdateCloudService read it.
        /// </summary>
        private RegisterNodeInCloudResponse _response;

        public CloudConnectionRegisterRoutine(IAlphaPersonalNetworkService alphaPersonalNetwork, string networkNode, string code)
        {
            _alphaPersonalNetwork = alphaPersonalNetwork;
            _networkNode = networkNode;
            _code = code;
            // Each routine gets its own bus, named after this type, and releases it in Dispose.
            _serviceBus = alphaPersonalNetwork.Create(GetType().ToString());

            //BuildUp is done in order to have the messenger brought in autmatically without reflection
            IoC.BuildUp.Invoke(this);
        }

        [Import]
        public IEventAggregator Messenger { get; set; }

        /// <summary>
        /// This is true only for a stored response with state SUCCESS, and false before any reply
        /// arrives.
        /// </summary>
        public bool Succeeded
        {
            get { return _response != null && _response.state == RegisterNodeInCloudResponse.State.SUCCESS; }
        }

        public override void Execute(ActionExecutionContext context)
        {
            // Both buttons go to Close, so cancelling also completes the routine; callers tell the
            // outcome from Succeeded.
            _dialog = new CloudConnectionRegisterDialogViewModel(_code) { OkAction = Close, CancelAction = Close };
            _dialog.SetRegistering();
            Messenger.Publish(new ShellModalDialogShowMessage(_dialog));

            // The handler moves to the UI thread because ProcessResponse changes the dialog; the
            // request carries the user's code and the name from GetNodeName.
            _serviceBus.Message
                       .To(_networkNode)
                       .Await<RegisterNodeInCloudResponse>(ResponseTimeout)
                       .ExecuteAsync((args, response) => Caliburn.Micro.Execute.OnUIThread(() => ProcessResponse(response)))
                       .Send(new RegisterNodeInCloudRequest { code = _code, name = GetNodeName() });
        }

        /// <summary>
        /// This copies node and customer names from the stored response, so a successful reply must
        /// have arrived first.
        /// </summary>
        public void UpdateCloudService(CloudService cloudService)
        {
            cloudService.IsRegistered = true;
            cloudService.NodeName = _response.node_name;
            cloudService.CustomerName = _response.customer_name;
        }

        public void Dispose()
        {
            _serviceBus.Dispose();
            // The dialog exists only once Execute has run, hence the null check.
            _dialog?.Dispose();
        }

        private void ProcessResponse(RegisterNodeInCloudResponse response)
        {
            _response = response;
            if (Succeeded)
            {
                _dialog.SetSuccess();
                return;
            }

            _dialog.SetError(GetError(response));
        }

        /// <summary>
        /// Maps reply states to dialog errors; any state without a case falls to Unknown.
        /// </summary>
        private static CloudConnectionRegisterDialogRegistrationError GetError(RegisterNodeInCloudResponse response)
        {
            // No response within the timeout counts as a timeout.
            switch (response?.state ?? RegisterNodeInCloudResponse.State.TIMEOUT)
            {
                case RegisterNodeInCloudResponse.State.TIMEOUT:
                    return CloudConnectionRegisterDialogRegistrationError.Timeout;
                case RegisterNodeInCloudResponse.State.INVALID_CREDENTIALS:
                    return CloudConnectionRegisterDialogRegistrationError.InvalidCredentials;
                case RegisterNodeInCloudResponse.State.EXPIRED_CREDENTIALS:
                    return CloudConnectionRegisterDialogRegistrationError.Expired;
                case RegisterNodeInCloudResponse.State.ALREADY_REGISTERED:
                    return CloudConnectionRegisterDialogRegistrationError.AlreadyRegistered;
                default:
                    return CloudConnectionRegisterDialogRegistrationError.Unknown;
            }
        }

        /// <summary>
        /// The node is registered under the name the network shows for its machine, as the cloud
        /// service list does.
        /// </summary>
        private string GetNodeName()
        {
            // The first part of the split endpoint name is the machine name, which is the key of
            // the active-node table.
            var machineName = ServiceBusEndPointNameHelper.Split(_networkNode).First();
            IMonitoredNode monitoredNode;
            if (_alphaPersonalNetwork.PeerNodeMonitor != null &&
                _alphaPersonalNetwork.PeerNodeMonitor.ActiveNodes.TryGetValue(machineName, out monitoredNode))
            {
                // A blank display name falls back to the node's machine name; without a monitor or
                // a match, the split machine name is returned.
                return string.IsNullOrWhiteSpace(monitoredNode.Node.display_name) ? monitoredNode.Node.machine_name : monitoredNode.Node.display_name;
            }
            return machineName;
        }

        /// <summary>
        /// Used for both OK and Cancel: it hides the modal dialog, then raises the completed event
        /// so the coroutine ends.
        /// </summary>
        private void Close()
        {
            Messenger.Publish(new ShellModalDialogHideMessage());
            RaiseCompletedEvent();
        }
    }
}
