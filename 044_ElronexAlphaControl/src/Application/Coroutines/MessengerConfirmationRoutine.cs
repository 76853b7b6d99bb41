/*
 * Asks a yes/no question through a modal confirmation dialog with an optional checkbox and icon.
 * Callers set CheckBoxText, IsChecked and Icon before Execute, which copies them into the dialog
 * view model, plays the question sound and shows the dialog. The Yes and No actions both reach
 * RaiseCompletedEvent. It records Result, copies the checkbox state back into IsChecked, hides the
 * dialog and raises Completed.
 */
using System.ComponentModel.Composition;
using System.Windows;
using Caliburn.Micro;
using Elronex.AlphaControl.Application.Messages;
using Elronex.AlphaControl.Application.ViewModels.Dialogs;
using Elronex.AlphaControl.Services.Media;

namespace Elronex.AlphaControl.Application.Coroutines
{
    public class MessengerConfirmationRoutine : RoutineBase
    {
        /// <summary>
        /// Holds the live dialog so its checkbox state can be read back when the user answers.
        /// </summary>
        internal ConfirmationDialogViewModel _dialog;
        private readonly string _header;
        private readonly string _message;

        public MessengerConfirmationRoutine(string message)
            : this(null, message)
        {
        }

        public MessengerConfirmationRoutine(string header, string message)
        {
            _header = header;
            _message = message;

            //BuildUp is done in order to have the messenger brought in autmatically without reflection
            IoC.BuildUp.Invoke(this);
        }

        [Import]
        public IEventAggregator Messenger { get; set; }
        [Import]
        public ISystemSounds SystemSounds { get; set; }
        public MessageBoxResult Result { get; private set; }

        /// <summary>
        /// These three are read only when Execute runs, so changes made after that do not reach the
        /// dialog.
        /// </summary>
        public string CheckBoxText { get; set; }
        public bool IsChecked { get; set; }
        public ConfirmationDialogIcon Icon { get; set; }

        public override void Execute(ActionExecutionContext context)
        {
            _dialog = new ConfirmationDialogViewModel()
            {
                Header = _header,
                Message = _message,
                Icon = Icon,
                CheckBoxText = CheckBoxText,
                IsChecked = IsChecked, //CheckBox
                YesAction = () => RaiseCompletedEvent(false),
                NoAction = () => RaiseCompletedEvent(true),
            };

            SystemSounds.PlayQuestion();

            Messenger.Publish(new ShellModalDialogShowMessage(_dialog));
        }

        protected internal void RaiseCompletedEvent(bool wasCancelled)
        {
            // For example, No gives wasCancelled true, so Result is No and WasCancelled is true.
            // Yes gives Result Yes and WasCancelled false.
            Result = (wasCancelled ? MessageBoxResult.No : MessageBoxResult.Yes);
            // IsChecked is overwritten with the user's checkbox choice, so after completion it is
            // an output rather than the initial value.
            IsChecked = _dialog.IsChecked;
            Messenger.Publish(new ShellModalDialogHideMessage());
            base.RaiseCompletedEvent(new ResultCompletionEventArgs { WasCancelled = wasCancelled});
        }
    }
}
