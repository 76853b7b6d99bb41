/*
 * Runs the M1 LRR update as a coroutine step. Execute builds the progress dialog with one callback
 * for completion and one for cancellation, starts programming and shows the dialog. Either
 * callback ends in Finish, which hides the dialog, raises completion and disposes the updater, in
 * that order.
 */
using System.ComponentModel.Composition;
using Caliburn.Micro;
using Elronex.AlphaControl.Application.Messages;
using Elronex.AlphaControl.Application.ViewModels.Dialogs;
using Elronex.AlphaControl.Application.ViewModels.TagWriter.M1;
using Elronex.AlphaControl.Domain.AlphaService.RemoteDeviceServices;
using Elronex.Library.Extensions;

namespace Elronex.AlphaControl.Application.Coroutines
{
    /// <summary>
    /// Shows the LRR update progress dialog of the firmware switch and starts the first stage; the dialog
    /// runs the later stages. Completes as cancelled when the user cancels or the update fails.
    /// </summary>
    public class M1LrrUpdateProgramRoutine : RoutineBase
    {
        private readonly M1BluetoothLrrUpdateService _firmwareUpdater;
        /// <summary>
        /// The firmware switch view model is passed only to the progress dialog.
        /// </summary>
        private readonly M1FirmwareSwitchViewModel _model;
        private M1LrrUpdateProgressDialogViewModel _firmwareProgressVM;

        public M1LrrUpdateProgramRoutine(M1BluetoothLrrUpdateService updater, M1FirmwareSwitchViewModel model)
            : base()
        {
            IoC.BuildUp.Invoke(this);
            _firmwareUpdater = updater;
            _model = model;
        }

        [Import]
        public IEventAggregator Messenger { get; set; }
        public override void Execute(ActionExecutionContext context)
        {
            _firmwareProgressVM = new M1LrrUpdateProgressDialogViewModel(_firmwareUpdater, RaiseCompletedEvent, Cancelled, _model);
            _firmwareUpdater.ProgramDevices();

            Messenger.Publish(new ShellModalDialogShowMessage(_firmwareProgressVM));
        }

        private void Cancelled()
        {
            Finish(new ResultCompletionEventArgs { WasCancelled = true });
        }

        /// <summary>
        /// The override routes the dialog's success callback through Finish with default args, so
        /// WasCancelled stays false.
        /// </summary>
        protected override void RaiseCompletedEvent()
        {
            Finish(new ResultCompletionEventArgs());
        }

        /// <summary>
        /// Hide, complete, then dispose: the updater is not disposed until base.RaiseCompletedEvent
        /// has returned.
        /// </summary>
        private void Finish(ResultCompletionEventArgs args)
        {
            Messenger.Publish(new ShellModalDialogHideMessage());
            base.RaiseCompletedEvent(args);
            _firmwareUpdater.SafeDispose();
        }
    }
}
