/*
 * Shows a modal wait dialog with a message and a cancel button. It completes either when the user
 * cancels or when the caller calls Dismiss. Both paths set Result and then go through the
 * overridden RaiseCompletedEvent, which hides the dialog before notifying listeners. Neither path
 * sets WasCancelled, so callers tell a user cancel from a dismissal only by Result.
 */
using System.ComponentModel.Composition;
using System.Windows;
using Caliburn.Micro;
using Elronex.AlphaControl.Application.Messages;
using Elronex.AlphaControl.Application.ViewModels.Dialogs;

namespace Elronex.AlphaControl.Application.Coroutines
{
    public class MessengerCancellableWaitRoutine : RoutineBase
    {
        private readonly string _header;
        private readonly string _message;

        /// <summary>
        /// Header is passed on as null.
        /// </summary>
        public MessengerCancellableWaitRoutine(string message)
            : this(null, message)
        {
        }

        public MessengerCancellableWaitRoutine(string header, string message)
        {
            _header = header;
            _message = message;

            //BuildUp is done in order to have the messenger brought in autmatically without reflection
            IoC.BuildUp.Invoke(this);
        }

        [Import]
        public IEventAggregator Messenger { get; set; }
        public MessageBoxResult Result { get; private set; }

        public override void Execute(ActionExecutionContext context)
        {
            var cancellableDialogVM = new CancellableDialogViewModel()
                {
                    Header = _header,
                    Message = _message,
                    CancelAction = () =>
                        {
                            // Result is set before completion, so handlers read Cancel.
                            Result = MessageBoxResult.Cancel;
                            RaiseCompletedEvent();
                        }
                };

            Messenger.Publish(new ShellModalDialogShowMessage(cancellableDialogVM));
        }

        /// <summary>
        /// Called by the code that started the wait once the awaited work is done. Result None
        /// marks that the user did not cancel.
        /// </summary>
        public void Dismiss()
        {
            Result = MessageBoxResult.None;
            RaiseCompletedEvent();
        }
        protected override void RaiseCompletedEvent()
        {
            Messenger.Publish(new ShellModalDialogHideMessage());
            base.RaiseCompletedEvent();
        }
    }
}
