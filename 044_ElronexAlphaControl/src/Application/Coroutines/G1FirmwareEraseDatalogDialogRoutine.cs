/*
 * Shows the firmware-update warning dialog over the shell with a question sound, and records in
 * Result which of its three buttons was pressed. Each button ends in the private
 * RaiseCompletedEvent, which stores the choice, hides the dialog and completes the routine.
 */
using System.ComponentModel.Composition;
using Caliburn.Micro;
using Elronex.AlphaControl.Application.Messages;
using Elronex.AlphaControl.Application.ViewModels.Dialogs;
using Elronex.AlphaControl.Services.Media;

namespace Elronex.AlphaControl.Application.Coroutines
{
    /// <summary>
    /// Warns that a G1 firmware update erases the data log: download the log first, update now,
    /// or cancel.
    /// </summary>
    public class G1FirmwareEraseDatalogDialogRoutine : RoutineBase
    {
        /// <summary>
        /// Result holds Cancel, the first value, until a button is pressed.
        /// </summary>
        public enum MessageResult
        {
            Cancel,
            DownloadDatalog,
            UpdateFirmware
        }

        public G1FirmwareEraseDatalogDialogRoutine()
        {
            //BuildUp is done in order to have the messenger brought in autmatically without reflection
            IoC.BuildUp.Invoke(this);
        }

        [Import]
        public IEventAggregator Messenger { get; set; }
        [Import]
        public ISystemSounds SystemSounds { get; set; }
        public MessageResult Result { get; private set; }

        public override void Execute(ActionExecutionContext context)
        {
            var dialog = new G1FirmwareEraseDatalogDialogViewModel
                {
                    DownloadDatalogAction = () => RaiseCompletedEvent(MessageResult.DownloadDatalog),
                    ProceedAction = () => RaiseCompletedEvent(MessageResult.UpdateFirmware),
                    CancelAction = () => RaiseCompletedEvent(MessageResult.Cancel),
                };

            SystemSounds.PlayQuestion();

            Messenger.Publish(new ShellModalDialogShowMessage(dialog));
        }

        /// <summary>
        /// Only Cancel completes as cancelled. DownloadDatalog and UpdateFirmware both let the
        /// coroutine go on, so callers tell them apart by Result, which is set before completion.
        /// </summary>
        private void RaiseCompletedEvent(MessageResult result)
        {
            Result = result;
            Messenger.Publish(new ShellModalDialogHideMessage());
            base.RaiseCompletedEvent(new ResultCompletionEventArgs { WasCancelled = result == MessageResult.Cancel });
        }
    }
}
