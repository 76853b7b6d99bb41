/*
 * Runs an M1 firmware update as a coroutine step. Execute builds the progress dialog with
 * RaiseCompletedEvent as its completion callback, starts programming and shows the dialog. When
 * the dialog calls back, the override hides the dialog, completes the routine and then disposes
 * the updater.
 */
using System.ComponentModel.Composition;
using Caliburn.Micro;
using Elronex.AlphaControl.Application.Messages;
using Elronex.AlphaControl.Application.ViewModels.Dialogs;
using Elronex.AlphaControl.Domain.AlphaService.RemoteDeviceServices;
using Elronex.Library.Extensions;

namespace Elronex.AlphaControl.Application.Coroutines
{
    /// <summary>
    /// Shows the M1 firmware progress dialog and starts programming, as FirmwareProgramRoutine does for G1.
    /// </summary>
    public class M1FirmwareProgramRoutine : RoutineBase
    {
        private IM1FirmwareUpdateService _firmwareUpdater = null;
        private M1FirmwareProgressDialogViewModel _firmwareProgressVM;

        public M1FirmwareProgramRoutine(IM1FirmwareUpdateService updater)
            : base()
        {
            // BuildUp fills Messenger through its Import attribute, and Execute relies on it.
            IoC.BuildUp.Invoke(this);
            _firmwareUpdater = updater;
        }

        [Import]
        public IEventAggregator Messenger { get; set; }
        public override void Execute(ActionExecutionContext context)
        {
            _firmwareProgressVM = new M1FirmwareProgressDialogViewModel(_firmwareUpdater, RaiseCompletedEvent);
            _firmwareUpdater.ProgramDevices();

            Messenger.Publish(new ShellModalDialogShowMessage(_firmwareProgressVM));
        }

        protected override void RaiseCompletedEvent()
        {
            Messenger.Publish(new ShellModalDialogHideMessage());
            base.RaiseCompletedEvent();
            // The updater is disposed only after completion has been raised, not before.
            _firmwareUpdater.SafeDispose();
        }
    }
}
