/*
 * Shows a modal information dialog and completes once OK is pressed. The dialog's OK action
 * invokes the overridden RaiseCompletedEvent, which sets Result to OK, publishes the hide message
 * and then raises Completed. No sound is played.
 */
using System.ComponentModel.Composition;
using System.Windows;
using Caliburn.Micro;
using Elronex.AlphaControl.Application.Messages;
using Elronex.AlphaControl.Application.ViewModels.Dialogs;

namespace Elronex.AlphaControl.Application.Coroutines
{
    public class MessengerInfoRoutine : RoutineBase
    {
        private readonly string _header;
        private readonly string _message;

        /// <summary>
        /// Chains to the two-argument constructor with a null header.
        /// </summary>
        public MessengerInfoRoutine(string message)
            : this(null, message)
        {
        }

        public MessengerInfoRoutine(string header, string message)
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
            var infoDialogVm = new InfoDialogViewModel(true)
            {
                Header = _header,
                Message = _message,
                OkAction = () => RaiseCompletedEvent()
            };

            Messenger.Publish(new ShellModalDialogShowMessage(infoDialogVm));
        }

        protected override void RaiseCompletedEvent()
        {
            // Set before the base raises Completed, so handlers read OK.
            Result = MessageBoxResult.OK;
            Messenger.Publish(new ShellModalDialogHideMessage());
            base.RaiseCompletedEvent();
        }
    }
}
