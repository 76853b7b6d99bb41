/*
 * Asks a question over the shell in a dialog with yes, no and up to two alternate buttons, an
 * optional checkbox and an icon, and records which button was pressed. Execute copies the
 * constructor texts and the settable Icon, CheckBoxText and IsChecked into a new dialog, plays the
 * question sound and shows the dialog. Each button calls Complete with its own
 * AlternateMessageBoxResult.
 */
using Caliburn.Micro;
using Elronex.AlphaControl.Application.Messages;
using Elronex.AlphaControl.Application.ViewModels.Dialogs;
using Elronex.AlphaControl.Application.ViewModels.Telemetry;
using Elronex.AlphaControl.Foundation.CaliburnMicro;
using Elronex.AlphaControl.Services.Media;

namespace Elronex.AlphaControl.Application.Coroutines
{
    /// <summary>
    /// Confirmation over the shell with up to two alternate buttons besides yes and no; modelled on
    /// MessengerConfirmationRoutine. No cancels the routine.
    /// </summary>
    public class MessengerConfirmAlternateRoutine : RoutineBase, IMessengerConfirmAlternateRoutine
    {
        private ConfirmAlternateDialogViewModel _dialog;
        private readonly string _header;
        private readonly string _message;
        private readonly string _alternateMessage;
        private readonly string _alternateButtonText;
        private readonly string _secondAlternateButtonText;

        /// <summary>
        /// Messenger and SystemSounds come from the IIoC passed in, not from BuildUp. A null
        /// secondAlternateButtonText is handed to the dialog as it is.
        /// </summary>
        public MessengerConfirmAlternateRoutine(IIoC ioC, string header, string message, string alternateMessage, string alternateButtonText, string secondAlternateButtonText = null)
        {
            _header = header;
            _message = message;
            _alternateMessage = alternateMessage;
            _alternateButtonText = alternateButtonText;
            _secondAlternateButtonText = secondAlternateButtonText;
            Messenger = ioC.Get<IEventAggregator>();
            SystemSounds = ioC.Get<ISystemSounds>();
        }

        public IEventAggregator Messenger { get; set; }
        public ISystemSounds SystemSounds { get; set; }
        public AlternateMessageBoxResult Result { get; private set; }

        /// <summary>
        /// Icon, CheckBoxText and IsChecked are read only when Execute builds the dialog, so set
        /// them before the routine runs; later changes don't reach the dialog.
        /// </summary>
        public string CheckBoxText { get; set; }
        public bool IsChecked { get; set; }
        public ConfirmationDialogIcon Icon { get; set; }

        public override void Execute(ActionExecutionContext context)
        {
            _dialog = new ConfirmAlternateDialogViewModel
            {
                Header = _header,
                Message = _message,
                AlternateMessage = _alternateMessage,
                AlternateButtonText = _alternateButtonText,
                SecondAlternateButtonText = _secondAlternateButtonText,
                Icon = Icon,
                CheckBoxText = CheckBoxText,
                IsChecked = IsChecked,
                YesAction = () => Complete(AlternateMessageBoxResult.Yes),
                NoAction = () => Complete(AlternateMessageBoxResult.No),
                AlternateAction = () => Complete(AlternateMessageBoxResult.Alternation),
                SecondAlternateAction = () => Complete(AlternateMessageBoxResult.SecondAlternation),
            };

            SystemSounds.PlayQuestion();

            Messenger.Publish(new ShellModalDialogShowMessage(_dialog));
        }

        private void Complete(AlternateMessageBoxResult result)
        {
            // Result and the checkbox state are stored before completion, so handlers see the
            // user's choice. IsChecked then holds the dialog's value, not the value set before
            // Execute.
            Result = result;
            IsChecked = _dialog.IsChecked;
            Messenger.Publish(new ShellModalDialogHideMessage());
            // Yes and both alternates let the coroutine go on, so callers tell them apart by
            // Result.
            RaiseCompletedEvent(new ResultCompletionEventArgs { WasCancelled = result == AlternateMessageBoxResult.No });
        }
    }
}
