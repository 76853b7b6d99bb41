using System;
using System.Threading;
using Caliburn.Micro;
using Elronex.Library;
using Elronex.AutoUpdater;
using Elronex.AlphaControl.Application.Messages;
using Elronex.AlphaControl.Application.ViewModels.Settings;
using System.Collections.Generic;
using Elronex.AlphaControl.Application.Coroutines;
using NuGet;
using Elronex.AlphaControl.Properties;
using System.ComponentModel.Composition;

namespace Elronex.AlphaControl.Application
{
    /// <summary>
    ///     Checks for updates in a defined interval e.g. every 3 minutes
    /// </summary>
    [Export(typeof(UpdateHandler))]
    [PartCreationPolicy(CreationPolicy.Shared)] // Only used explicitely by the shell -> makes testing eaciser
    public class UpdateHandler : IHandle<ShowTelemetryMessage>, IHandle<ShowShellMessage>
    {
        /// <summary>
        ///     The name of the application's update package as it will be checked
        ///     update locations e.g. artifactory server
        /// </summary>
        private const string UPDATE_PACKAGE = "A2Control";

        /// <summary>
        ///     The logger
        /// </summary>
        private readonly NLog.Logger _logger = NLogManager.GetLogger(typeof(UpdateHandler));

        /// <summary>
        ///     Updater that checks for available updates
        /// </summary>
        private readonly IAppUpdater _updater;

        /// <summary>
        ///     Timer that periodically runs update checks
        /// </summary>
        private Timer _updateTimer;

        private bool _allowUpdates = true;

        /// <summary>
        ///     URL of the artifactory server where updates are stored and retrieved
        /// </summary>
        private const string UPDATE_SERVER = @"https://updates.vendor.example/artifactory/api/nuget/SoftwareUpdates";
        private const string SETUP_NAME = "setup.exe";

        /// <summary>
        ///     For this session the user will not be asked for an update
        ///     e.g. if he rejects once
        /// </summary>
        private bool _stopAskingForThisSession;

        #region Construction

        /// <summary>
        ///     Initializes a new instance of the class <see cref="UpdateHandler" />
        /// </summary>
        /// <param name="aggregator">
        ///     The aggregator that allows to display dialogs and inform user of updates
        /// </param>
        [ImportingConstructor]
        public UpdateHandler(IEventAggregator aggregator)
        {
            // Subscribing first means the telemetry and shell messages reach this handler from
            // construction onward.
            aggregator.Subscribe(this);

            _updater = AppUpdaterBuilder.BuildApplicationUpdater(UPDATE_PACKAGE, UPDATE_SERVER, null, null, new VersionProvider(), null, SETUP_NAME);
            // Leftover files from an earlier update run are removed at startup, before any new
            // check can download files again.
            if (_updater.OldUpdateExists)
            {
                _updater.RemoveUpdateTempFiles();
            }
        }

        #endregion

        #region Public methods

        /// <summary>
        ///     Starts the checking for updates.
        /// </summary>
        public void StartChecking()
        {
            // Guarded so that repeated shell messages never create a second timer, and no checks
            // restart once the user has been prompted this session.
            if (_updateTimer == null && !_stopAskingForThisSession)
            {
                // The first check runs 3 seconds after start, then every 180 seconds. Callbacks
                // run on a thread-pool thread, not the UI thread.
                _updateTimer = new Timer(CheckForUpdates, _updater, TimeSpan.FromSeconds(3), TimeSpan.FromSeconds(3 * 60));
                _logger.Trace("Starting update checks");
            }
        }

        /// <summary>
        ///     Stops the checking for updates.
        /// </summary>
        public void StopChecking()
        {
            if (_updateTimer != null)
            {
                // The timer is halted before Dispose so that no further callbacks are queued. A
                // callback already running can still finish.
                _updateTimer.Change(Timeout.Infinite, Timeout.Infinite);
                _updateTimer.Dispose();
                _updateTimer = null;
                _logger.Trace("Stopping update checks");
            }
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Called if the timer asks for an update
        /// </summary>
        /// <param name="stateInfo">The state info.</param>
        private void CheckForUpdates(object stateInfo)
        {
            // The flag is read again after the blocking check, because a telemetry session may
            // start while the server is being queried.
            if (_updater == null || !_allowUpdates)
            {
                return;
            }

            try
            {
                var update = _updater.CheckForUpdateBlocking();
                if (update.UpdateAvailable && _allowUpdates)
                {
                    _logger.Info(@"Update found, current version {0} - Update {1}", AboutViewModel.CurrentVersion, update.UpdatePackage.Version);
                    // Checking stops before the prompt so the timer cannot raise a second dialog
                    // for the same update.
                    StopChecking();
                    Coroutine.BeginExecute(UpdateRoutine(update).GetEnumerator());
                }
                else
                {
                    _logger.Info(@"No update found, current version {0}", AboutViewModel.CurrentVersion);
                }
            }
            // Everything is allowed to fail quietly in background
            catch (Exception exception)
            {
                // Failures are only logged. The timer keeps running, so the next interval retries.
                _logger.ErrorException(String.Format(@"Error updating app [{0}] - {1} ", exception.GetType(), exception.Message), exception);
            }
        }

        /// <summary>
        ///     Asks if the user wants to install the update and installs it if he agrees
        /// </summary>
        /// <param name="update">
        ///     The update.
        /// </param>
        private IEnumerable<IResult> UpdateRoutine(IUpdateCheck update)
        {
            // The coroutine starts later than the check, so the conditions are tested again when
            // it runs.
            if (!update.UpdateAvailable || !_allowUpdates)
            {
                yield break;
            }

            // Set before the prompt so StartChecking does nothing for the rest of the session,
            // whatever the user answers.
            _stopAskingForThisSession = true;

            yield return new MessengerConfirmationRoutine(Resources.UpdaterUpdateAvailable, 
                string.Format(Resources.UpdaterPromptForUpdate, update.UpdatePackage.Version));
            // The aggregator is resolved here because the constructor does not keep it.
            var messenger = IoC.Get<IEventAggregator>();
            var updateRoutine = new UpdateAppCoroutine(_updater, update, messenger);
            yield return updateRoutine;
            if (updateRoutine.Installed)
            {
                // Hide loading screens since we might be blocked while pending
                messenger.Publish(new ShellModalDialogHideMessage());
                // shutdown blocking application
                System.Windows.Application.Current.Dispatcher.Invoke(() => System.Windows.Application.Current.Shutdown());
            }
            else
            {
                yield return new MessengerErrorRoutine(Resources.UpdaterFailedCaption, Resources.UpdaterFailedMessage);
            }
        }

        #endregion

        #region Messages

        /// <summary>
        ///     Tells system that a session was started and that no updates should occur -> happens once per launch
        /// </summary>
        /// <param name="message"></param>
        public void Handle(ShowTelemetryMessage message)
        {
            // A telemetry session blocks updates. The flag stops callbacks that are already in
            // flight, and StopChecking stops future ones.
            _allowUpdates = false;
            StopChecking();
        }

        public void Handle(ShowShellMessage message)
        {
            _allowUpdates = true;
            // Returning to the shell re-enables updates. The timer restarts only if the user has
            // not been prompted yet.
            StartChecking();
        }

        #endregion

        /// <summary>
        /// Gives the updater the running version so it can compare it against the feed.
        /// </summary>
        private class VersionProvider : IAppVersionProvider
        {
            public Version CurrentVersion
            {
                get
                {
                    return AboutViewModel.CurrentVersion;
                }
            }
        }
    }
}
