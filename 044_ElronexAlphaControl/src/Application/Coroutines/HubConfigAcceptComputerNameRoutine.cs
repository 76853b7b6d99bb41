/*
 * Asks whether to accept a hub's computer name now, later or not at all, using a modal dialog with
 * three actions. Execute plays the question sound and shows the dialog. Each action funnels into
 * RaiseCompletedEvent with its choice, which hides the dialog and raises Completed with derived
 * args carrying that choice. The routine owns the dialog view model and disposes it through the
 * standard dispose pattern.
 */
using System;
using System.ComponentModel.Composition;
using Caliburn.Micro;
using Elronex.AlphaControl.Application.Messages;
using Elronex.AlphaControl.Application.ViewModels.Dialogs;
using Elronex.AlphaControl.Services.Media;
using System.Windows;

namespace Elronex.AlphaControl.Application.Coroutines
{
    public class HubConfigAcceptComputerNameRoutine : RoutineBase, IDisposable
    {
        private HubConfigAcceptComputerNameDialogViewModel _dialog;
        /// <summary>
        /// Guards Dispose so the dialog view model is disposed at most once.
        /// </summary>
        private bool disposed;

        public HubConfigAcceptComputerNameRoutine()
        {
            //BuildUp is done in order to have the messenger brought in autmatically without reflection
            IoC.BuildUp.Invoke(this);
        }

        /// <summary>
        /// From the finalizer only the flag is set and the dialog view model is left alone, because
        /// managed objects may already have been finalized.
        /// </summary>
        ~HubConfigAcceptComputerNameRoutine()
        {
            Dispose(false);
        }

        [Import]
        public IEventAggregator Messenger { get; set; }
        [Import]
        public ISystemSounds SystemSounds { get; set; }
        public MessageBoxResult Result { get; private set; }

        public override void Execute(ActionExecutionContext context)
        {
            _dialog = new HubConfigAcceptComputerNameDialogViewModel
                {
                    NowAction = () => RaiseCompletedEvent(HubConfigAcceptComputerNameAction.Now),
                    LaterAction = () => RaiseCompletedEvent(HubConfigAcceptComputerNameAction.Later),
                    CancelAction = () => RaiseCompletedEvent(HubConfigAcceptComputerNameAction.Cancel),
                };

            SystemSounds.PlayQuestion();

            Messenger.Publish(new ShellModalDialogShowMessage(_dialog));
        }

        /// <summary>
        /// Only Cancel sets WasCancelled. Later completes normally, so handlers tell Now from Later
        /// through Action.
        /// </summary>
        protected void RaiseCompletedEvent(HubConfigAcceptComputerNameAction param)
        {
            Messenger.Publish(new ShellModalDialogHideMessage());
            base.RaiseCompletedEvent(new HubConfigAcceptComputerNameResultCompletionEventArgs { WasCancelled = param == HubConfigAcceptComputerNameAction.Cancel, Action = param});
        }

        protected virtual void Dispose(bool disposing)
        {
            if (!disposed)
            {
                // Managed cleanup runs only on an explicit Dispose call.
                if (disposing)
                {
                    _dialog.Dispose();
                }
                // Indicate that the instance has been disposed.
                disposed = true;
            }
        }
        public void Dispose()
        {
            Dispose(true);
        }
    }

    public class HubConfigAcceptComputerNameResultCompletionEventArgs : ResultCompletionEventArgs
    {
        /// <summary>
        /// Handlers cast the completion args to this type to learn which button was chosen.
        /// </summary>
        public HubConfigAcceptComputerNameAction Action { get; set; }
    }
}
