/*
 * Shows the unregister question dialog over the shell with a question sound. The Now button
 * completes the routine normally, and Cancel completes it as cancelled. The dialog is kept in a
 * field so that Dispose can release it.
 */
using System;
using System.ComponentModel.Composition;
using Caliburn.Micro;
using Elronex.AlphaControl.Application.Messages;
using Elronex.AlphaControl.Application.ViewModels.Dialogs;
using Elronex.AlphaControl.Services.Media;

namespace Elronex.AlphaControl.Application.Coroutines
{
    /// <summary>
    /// Asks whether the hub's cloud registration is removed now; Cancel completes as cancelled.
    /// </summary>
    public class HubConfigAcceptUnregisterRoutine : RoutineBase, IDisposable
    {
        private HubConfigAcceptUnregisterDialogViewModel _dialog;
        private bool disposed;

        public HubConfigAcceptUnregisterRoutine()
        {
            //BuildUp is done in order to have the messenger brought in autmatically without reflection
            IoC.BuildUp.Invoke(this);
        }

        [Import]
        public IEventAggregator Messenger { get; set; }
        [Import]
        public ISystemSounds SystemSounds { get; set; }

        public override void Execute(ActionExecutionContext context)
        {
            _dialog = new HubConfigAcceptUnregisterDialogViewModel
                {
                    NowAction = () => RaiseCompletedEvent(false),
                    CancelAction = () => RaiseCompletedEvent(true),
                };

            SystemSounds.PlayQuestion();

            Messenger.Publish(new ShellModalDialogShowMessage(_dialog));
        }

        /// <summary>
        /// Hides the dialog before completing. The args are the empty subclass below, so a
        /// completion handler can recognise this routine's result by its type.
        /// </summary>
        protected void RaiseCompletedEvent(bool cancelled)
        {
            Messenger.Publish(new ShellModalDialogHideMessage());
            base.RaiseCompletedEvent(new HubConfigAcceptUnregisterResultCompletionEventArgs { WasCancelled = cancelled });
        }

        public void Dispose()
        {
            // The disposed flag makes repeated calls do nothing, and _dialog stays null until
            // Execute runs.
            if (!disposed)
            {
                _dialog?.Dispose();
                disposed = true;
            }
        }
    }

    /// <summary>
    /// Adds no members; only its type differs from ResultCompletionEventArgs.
    /// </summary>
    public class HubConfigAcceptUnregisterResultCompletionEventArgs : ResultCompletionEventArgs
    {
    }
}
