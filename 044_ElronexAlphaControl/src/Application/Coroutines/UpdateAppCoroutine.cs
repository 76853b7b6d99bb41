/*
 * Downloads and installs an application update while a modal progress dialog is shown. Execute
 * publishes the dialog, handing it this routine as its cancellable owner. The work then runs on a
 * background action: prepare the update with progress reporting, check for cancellation, apply it
 * and launch the installed version. Cancel only sets a lock-guarded flag and hides the dialog; the
 * worker reads that flag once the download has finished. Completed is raised from the worker
 * thread, with WasCancelled true only after a user cancel.
 */
using System;
using Caliburn.Micro;
using Elronex.AlphaControl.Application.Messages;
using Elronex.AlphaControl.Application.ViewModels.Dialogs;
using Elronex.AutoUpdater;
using Elronex.Library;
using Elronex.Library.Threading;
using NLog;

namespace Elronex.AlphaControl.Application.Coroutines
{
    public class UpdateAppCoroutine : RoutineBase, ICancellable
    {
        private readonly Logger _logger = NLogManager.GetLogger(typeof(UpdateAppCoroutine));
        private readonly IAppUpdater _appUpdater;
        private readonly IEventAggregator _messenger;
        private readonly IUpdateCheck _update;
        /// <summary>
        /// Written by Cancel and read by IsCancelled, both under the same lock because they run on
        /// different threads.
        /// </summary>
        private bool _cancelled;


        /// <summary>
        /// True only after a successful apply and launch. A failure or an exception leaves it
        /// false.
        /// </summary>
        public bool Installed { get; private set; }

        public UpdateAppCoroutine(IAppUpdater appUpdater, IUpdateCheck update, IEventAggregator messenger)
        {
            _appUpdater = appUpdater;
            _messenger = messenger;
            _update = update;
        }

        public override void Execute(ActionExecutionContext context)
        {
            var updateVmProgress = new UpdateAppViewModel(this);
            _messenger.Publish(new ShellModalDialogShowMessage(updateVmProgress));
            new BackgroundAction(() =>
            {
                try
                {
                    // Cancelling is offered only during the download.
                    updateVmProgress.CanCancel = true;
                    _logger.Trace("Downloading Update");
                    var prepareUpdate = _appUpdater.PrepareUpdate(_update, percent => updateVmProgress.ProgressMade(percent));
                    // Sets the bar to full once PrepareUpdate returns, whatever percent was last
                    // reported.
                    updateVmProgress.ProgressMade(100);
                    _logger.Trace("Update Downloaded");

                    // Checked only after the whole download, so a cancel made during it takes
                    // effect here.
                    if (IsCancelled())
                    {
                        _appUpdater.RemoveUpdateTempFiles();
                        _logger.Info("Update Cancelled");
      
                        // The dialog was already hidden by Cancel, so this path only cleans up and
                        // completes.
                        RaiseCompletedEvent(new ResultCompletionEventArgs {WasCancelled = true});                    
                        return;
                    }

                    // From here on the cancel flag is not read again, so a late Cancel does not
                    // stop the install.
                    updateVmProgress.CanCancel = false;

                    _logger.Trace("Applying Update");

                    // Blocks the worker thread until applying has finished.
                    var installed = _appUpdater.ApplyPreparedUpdateBlocking(prepareUpdate);
                    if (installed.UpdateSuccessful)
                    {
                        _appUpdater.LaunchInstalledUpdate(installed);
                        _logger.Trace("Update Launched");
                        Installed = true;
                    }
                    else
                    {
                        // A failed apply also removes the temporary update files.
                        _appUpdater.RemoveUpdateTempFiles();
                        Installed = false;
                        _logger.Trace("Update Failed");
                    }
                }
                catch (Exception ex)
                {
                    // Any exception, from either download or install, is logged and reported as a
                    // normal, non-cancelled completion with Installed false.
                    _logger.ErrorException("Error updating app", ex);
                    Installed = false;
                }

                // Reached on success, on a failed apply and after an exception alike.
                RaiseCompletedEvent(new ResultCompletionEventArgs {WasCancelled = false});                    
            }).Start("update_check");
        }

        public bool IsCancelled()
        {
            bool result = false;
            // The lock keeps this read consistent with a Cancel made on another thread.
            lock (this)
            {
                result = _cancelled;
            }

            return result;
        }

        public void Cancel()
        {
            lock (this)
            {
                _cancelled = true;
            }
            _logger.Trace("Update Cancelled");
            // Hides the dialog at once, before the worker notices the flag.
            _messenger.Publish(new ShellModalDialogHideMessage());
        }
    }
}
