/*
 * Drives a firmware programming run. Execute creates a progress dialog bound to the update
 * service, starts programming and shows the dialog modally. The dialog view model holds
 * RaiseCompletedEvent as its completion callback. When that callback is called, the dialog is
 * hidden, listeners are notified and the update service is then disposed.
 */
using System.ComponentModel.Composition;
using Caliburn.Micro;
using Elronex.AlphaControl.Application.Messages;
using Elronex.AlphaControl.Application.ViewModels.Dialogs;
using Elronex.AlphaControl.Domain.AlphaService.RemoteDeviceServices;
using Elronex.Library.Extensions;

namespace Elronex.AlphaControl.Application.Coroutines
{
    public class FirmwareProgramRoutine : RoutineBase
    {
        private IG1FirmwareUpdateService _firmwareUpdater = null;
        private FirmwareProgressDialogViewModel _firmwareProgressVM;

        public FirmwareProgramRoutine(IG1FirmwareUpdateService updater)
            : base()
        {
            //BuildUp is done in order to have the messenger brought in autmatically without reflection
            IoC.BuildUp.Invoke(this);
            _firmwareUpdater = updater;
        }

        [Import]
        public IEventAggregator Messenger { get; set; }
        public override void Execute(ActionExecutionContext context)
        {
            // The view model receives the service and the completion callback before programming
            // is started.
            _firmwareProgressVM = new FirmwareProgressDialogViewModel(_firmwareUpdater, RaiseCompletedEvent);
            _firmwareUpdater.ProgramDevices();

            Messenger.Publish(new ShellModalDialogShowMessage(_firmwareProgressVM));
        }

        protected override void RaiseCompletedEvent()
        {
            Messenger.Publish(new ShellModalDialogHideMessage());
            base.RaiseCompletedEvent();
            // Disposal comes after Completed, so handlers can still use the updater while they
            // run.
            _firmwareUpdater.SafeDispose();
        } 
    }
}
