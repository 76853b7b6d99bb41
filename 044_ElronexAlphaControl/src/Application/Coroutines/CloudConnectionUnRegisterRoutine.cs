/*
 * Unregisters a network node from the cloud as one coroutine step. Execute shows the dialog in its
 * deregistering state over the shell and sends an UnregisterNodeFromCloudRequest to the node,
 * awaiting the reply for up to 60 seconds. The reply is moved to the UI thread, stored in
 * _response and turned into a success or error state on the dialog. The routine completes only
 * when the user closes the dialog, and callers read Succeeded afterwards; Dispose releases the bus
 * and the dialog.
 */
using System;
using System.ComponentModel.Composition;
using Caliburn.Micro;
using Elronex.A2.Core.AlphaPersonalNetwork;
using Elronex.AlphaControl.Application.Messages;
using Elronex.AlphaControl.Application.ViewModels.Cloud.Controls;
using Elronex.AlphaControl.Application.ViewModels.Dialogs;
using Elronex.AlphaControl.Infrastructure.AlphaService.Cloud;
using Elronex.AlphaService.Messages.Cloud;
using Elronex.ServiceBus;

namespace Elronex.AlphaControl.Application.Coroutines
{
    /// <summary>
    /// Removes the service node's cloud registration: shows the deregistering dialog, asks the
    /// node's cloud connection and completes when the user closes the dialog with the result.
    /// </summary>
    public class CloudConnectionUnRegisterRoutine : RoutineBase, ICloudConnectionUnRegisterRoutine
    {
        private static readonly TimeSpan ResponseTimeout = TimeSpan.FromSeconds(60);
        private readonly IServiceBus _serviceBus;
        private readonly string _networkNode;
        private CloudConnectionUnRegisterDialogViewModel _dialog;
        /// <summary>
        /// Null until ProcessResponse runs, and still null when no reply came, so Succeeded is
        /// false in both cases.
        /// </summary>
        private UnregisterNodeFromCloudResponse _response;

        public CloudConnectionUnRegisterRoutine(IAlphaPersonalNetworkService alphaPersonalNetwork, string networkNode)
        {
            _networkNode = networkNode;
            // The bus is built here, named after the routine's full type name, and belongs to the
            // routine: Dispose releases it.
            _serviceBus = alphaPersonalNetwork.Create(GetType().ToString());

            //BuildUp is done in order to have the messenger brought in autmatically without reflection
            IoC.BuildUp.Invoke(this);
        }

        [Import]
        public IEventAggregator Messenger { get; set; }

        public bool Succeeded
        {
            get { return _response != null && _response.state == UnregisterNodeFromCloudResponse.State.SUCCESS; }
        }

        public override void Execute(ActionExecutionContext context)
        {
            _dialog = new CloudConnectionUnRegisterDialogViewModel { OkAction = Close, CancelAction = Close };
            _dialog.SetDeregistering();
            Messenger.Publish(new ShellModalDialogShowMessage(_dialog));

            _serviceBus.Message
                       .To(_networkNode)
                       .Await<UnregisterNodeFromCloudResponse>(ResponseTimeout)
                       .ExecuteAsync((args, response) => Caliburn.Micro.Execute.OnUIThread(() => ProcessResponse(response)))
                       .Send(new UnregisterNodeFromCloudRequest());
        }

        public void UpdateCloudService(CloudService cloudService)
        {
            cloudService.IsRegistered = false;
            cloudService.NodeName = string.Empty;
            cloudService.CustomerName = string.Empty;
        }

        public void Dispose()
        {
            _serviceBus.Dispose();
            // The dialog exists only once Execute has run, hence the null check.
            _dialog?.Dispose();
        }

        private void ProcessResponse(UnregisterNodeFromCloudResponse response)
        {
            _response = response;
            if (Succeeded)
            {
                _dialog.SetSuccess();
                return;
            }

            // No response within the timeout counts as a timeout.
            _dialog.SetError(response == null
                ? CloudConnectionUnRegisterDialogRegistrationError.Timeout
                : response.state == UnregisterNodeFromCloudResponse.State.NOT_REGISTERED
                    ? CloudConnectionUnRegisterDialogRegistrationError.NotRegistered
                    : CloudConnectionUnRegisterDialogRegistrationError.Unknown);
        }

        /// <summary>
        /// OK and Cancel both end here, so completion itself carries no outcome; callers check
        /// Succeeded.
        /// </summary>
        private void Close()
        {
            Messenger.Publish(new ShellModalDialogHideMessage());
            RaiseCompletedEvent();
        }
    }
}
