/*
 * Shows a modal error dialog with a header and message and completes when the user presses OK.
 * Execute plays the system asterisk sound and publishes the dialog. OK reaches the overridden
 * RaiseCompletedEvent, which sets Result to OK, hides the dialog and then notifies listeners.
 */
using System.ComponentModel.Composition;
using System.Media;
using System.Windows;
using Caliburn.Micro;
using Elronex.AlphaControl.Application.Messages;
using Elronex.AlphaControl.Application.ViewModels.Dialogs;

namespace Elronex.AlphaControl.Application.Coroutines
{
    public class MessengerErrorRoutine : RoutineBase
    {
        private readonly string _header;
        private readonly string _message;

        /// <summary>
        /// Chains to the two-argument constructor with a null header.
        /// </summary>
        public MessengerErrorRoutine(string message)
            : this(null, message)
        {
        }

        public MessengerErrorRoutine(string header, string message)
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
            var dialog = new ErrorDialogViewModel
                {
                    Header = _header,
                    Message = _message,
                    OkAction = () => RaiseCompletedEvent()
                };

            // This is System.Media.SystemSounds, as the class has no injected sound service.
            SystemSounds.Asterisk.Play();              
            
	        Messenger.Publish(new ShellModalDialogShowMessage(dialog));
        }

        protected override void RaiseCompletedEvent()
        {
            Result = MessageBoxResult.OK;
            Messenger.Publish(new ShellModalDialogHideMessage());
            base.RaiseCompletedEvent();
        }
    }
}
