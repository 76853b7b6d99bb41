/*
 * Shows the change-password dialog through the shell's modal-dialog messages and completes when
 * the dialog's OK action fires. Execute builds the view model and publishes it. The OK callback
 * reaches the overridden RaiseCompletedEvent, which records OK, hides the dialog and then notifies
 * listeners.
 */
using System.ComponentModel.Composition;
using System.Windows;
using Caliburn.Micro;
using Elronex.AlphaControl.Application.Messages;
using Elronex.AlphaControl.Application.ViewModels;
using Elronex.AlphaControl.Application.ViewModels.Dialogs;

namespace Elronex.AlphaControl.Application.Coroutines
{
    public class ChangePasswordDialogRoutine : RoutineBase
    {
        private ChangePasswordDialogViewModel _dialogViewModel;

        /// <summary>
        /// Messenger must be filled here, before Execute publishes through it.
        /// </summary>
        public ChangePasswordDialogRoutine()
        {
            //BuildUp is done in order to have the messenger brought in autmatically without reflection
            IoC.BuildUp.Invoke(this);
        }

        [Import]
        public IEventAggregator Messenger { get; set; }
        [Import]
        public IShell Shell { get; set; }
        public MessageBoxResult Result { get; private set; }
        /// <summary>
        /// Null until Execute has run.
        /// </summary>
        public ChangePasswordDialogViewModel DialogViewModel
        {
            get { return _dialogViewModel; }
        }
        public override void Execute(ActionExecutionContext context)
        {
            _dialogViewModel = new ChangePasswordDialogViewModel
            {
                OkAction = () => RaiseCompletedEvent()
            };

            Messenger.Publish(new ShellModalDialogShowMessage(DialogViewModel));
        }

        protected override void RaiseCompletedEvent()
        {
            // Result is set before the base raises Completed, so handlers already see OK.
            Result = MessageBoxResult.OK;
            Messenger.Publish(new ShellModalDialogHideMessage());
            base.RaiseCompletedEvent();
        }
    }
}
