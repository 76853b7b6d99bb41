/*
 * Drives an M1 firmware update over Bluetooth in two steps that the caller triggers. Process_Step1
 * resets the device through the module factory and, once the reset callback fires, runs a query
 * app whose completion callback sets ResetPerformed. Process_Step2 then starts the boot app that
 * transfers the images. Both apps are built once in the constructor from the firmware list, and
 * the updater mode decides which records get targetID 0 and whether downgrade is allowed.
 * Cancellation, start failure and the boot app's own results feed GetProgress, which joins one
 * overall status with a status for each image from the boot app's progress entries.
 */
using System;
using System.Collections.Generic;
using Elronex.Device.M1.Bt;
using Elronex.Device.M1.Bt.Messages;
using Elronex.Logging;
using ispbase;
using IO.Bluetooth;
using Elronex.ServiceBus;

namespace Elronex.AlphaService.M1.Bt
{
    using static M1FirmwareUpdater;

    internal class Bootloader : IBootloader
    {
        #region Member Variables
        /// <summary>
        /// Started in Process_Step2; it is the only source of the per-image progress and of the
        /// overall result.
        /// </summary>
        private readonly ApplicationLayer.MultipleBootApp _bootApp;
        /// <summary>
        /// Started in Process_Step1 after the reset; it reports only through QueryCompleted and is
        /// not read by GetProgress.
        /// </summary>
        private readonly ApplicationLayer.MultipleBootApp _queryApp;
        private readonly IBluetoothModuleFactory _bluetoothModuleFactory;
        private readonly IBluetoothDeviceInfo _info;
        /// <summary>
        /// Set by Cancel and checked in StartUpdate, so a step that has not started yet is skipped
        /// once this is true.
        /// </summary>
        private bool _cancelled;
        /// <summary>
        /// These two guards are never cleared, so each step can run only once per instance.
        /// </summary>
        private bool _isStartingStep1;
        private bool _isStartingStep2;
        /// <summary>
        /// Set only when the boot app's StartBootProc throws; it makes GetOverallStatus report
        /// kFailed.
        /// </summary>
        private bool _startFailed;
        private ILogger _logger;
        /// <summary>
        /// Copied onto the module's ResetTimeout just before the reset in Process_Step1.
        /// </summary>
        private readonly int _resetTimeout;

        /// <summary>
        /// Static, so all instances share one configurator; only the two virtual build methods use
        /// it.
        /// </summary>
        private static readonly ApplicationLayer.BootAppConfigurator BootAppFactory = new ApplicationLayer.BootAppConfigurator();
        #endregion

        #region Public Properties
		/// <summary>
		/// Stays 0 unless Cancel sets it to TotalStages.
		/// </summary>
		private int CurrentStage { get; set; }
		private int TotalStages { get; set; }
        /// <summary>
        /// Goes from kNotPerformed to kRebooting in Process_Step1, then to kPassed or kFailed when
        /// the query app completes, fails to start or is skipped after Cancel.
        /// </summary>
        public M1BluetoothResetStatus ResetPerformed { get; private set; }
        public bool UpdateStarted { get; private set; }        
        /// <summary>
        /// Each tuple holds the manifest record, the string used as its dictionary key, and the
        /// image type; GetStatusFromProgress reads the type by the progress entry's position.
        /// </summary>
        private readonly List<Tuple<ISP.ManifestRecord, string, M1FirmwareTransferRequest.FirmwareType>> _firmwares;
        #endregion

        #region Constructor
        public Bootloader(
		    IBluetoothModuleFactory bluetoothModuleFactory,
            IBluetoothDeviceInfo info,
            List<Tuple<ISP.ManifestRecord, string, M1FirmwareTransferRequest.FirmwareType>> firmwares,
            ILogger logger,
            int resetTimeout,
            M1FirmwareUpdaterModes m1FirmwareUpdaterMode)
        {
            _bluetoothModuleFactory = bluetoothModuleFactory;
            ResetPerformed = M1BluetoothResetStatus.kNotPerformed;
            UpdateStarted = false;
            TotalStages = firmwares.Count;
			_logger = logger;
            _firmwares = firmwares;
            _info = info;
            _resetTimeout = resetTimeout;
            var dgAllowed = false;
            // Switch to RUN_LRR_UPDATE_MODE and skip over all other firmware images.
            logger.WriteLine(LoggingLevel.kTrace, $"Bootloader m1FirmwareUpdaterMode={m1FirmwareUpdaterMode}");
            // Keyed by Item2, and Dictionary.Add throws ArgumentException on a duplicate key, so
            // two tuples with the same string make the constructor throw.
            var fws = new Dictionary<string, ISP.ManifestRecord>();
            foreach (var fwi in firmwares)
            {
                fws.Add(fwi.Item2, fwi.Item1);
            }
            logger.WriteLine(LoggingLevel.kTrace, $"fws={fws.Count}");
            var bootAppFws = fws;
            // Only the two LRR modes rewrite the records; any other mode keeps them as added
            // above. Example: with one LRR and one non-LRR image, FirmwareUpdateForLrr sets
            // targetID 0 on the LRR record, and FirmwareUpdateDoLrr sets it on the other one.
            switch (m1FirmwareUpdaterMode)
            {
                case M1FirmwareUpdaterModes.FirmwareUpdateForLrr:
                    bootAppFws.Clear();
                    foreach (var fwi in firmwares)
                    {
                        if (IsLrr(fwi.Item3))
                        {
                            // The record is changed in place, so the same record held in
                            // _firmwares carries the new targetID as well.
                            fwi.Item1.target.targetID = 0;
                        }
                        bootAppFws.Add(fwi.Item2, fwi.Item1);
                    }
                    break;

                case M1FirmwareUpdaterModes.FirmwareUpdateDoLrr:
                    bootAppFws.Clear();
                    foreach (var fwi in firmwares)
                    {
                        if (!IsLrr(fwi.Item3))
                        {
                            fwi.Item1.target.targetID = 0;
                        }
                        bootAppFws.Add(fwi.Item2, fwi.Item1);
                    }
                    break;
            }
            // DO LRR updates always has DG allowed.
            if (m1FirmwareUpdaterMode == M1FirmwareUpdaterModes.FirmwareUpdateDoLrr)
            {
                dgAllowed = true;
            }
            // Readonly fields may be passed as out arguments only inside a constructor, which is
            // how the helper can assign _bootApp and _queryApp.
            BuildApps(bootAppFws, fws, dgAllowed, (ulong)info.AddressAsLong, logger, out _bootApp, out _queryApp);
        }

        private void BuildApps(Dictionary<string, ISP.ManifestRecord> bootAppFws, Dictionary<string, ISP.ManifestRecord> fws, bool downgradeAllowed, ulong bluetoothAddress, ILogger logger, out ApplicationLayer.MultipleBootApp bootApp, out ApplicationLayer.MultipleBootApp queryApp)
        {
            // bootAppFws is subset of fws when M1FirmwareUpdaterModes == RUN_LRR
            bootApp = BuildMultipleBootApp(bootAppFws, downgradeAllowed, bluetoothAddress, logger);
            // QueryCompleted is the query app's completion callback and the way ResetPerformed
            // leaves kRebooting.
            queryApp = BuildMultipleQueryNoEndApp(fws, bluetoothAddress, logger, QueryCompleted);
        }
        /// <summary>
        /// Virtual, so a subclass can supply its own boot app; the numeric arguments go to the
        /// configurator unchanged.
        /// </summary>
        protected virtual ApplicationLayer.MultipleBootApp BuildMultipleBootApp(Dictionary<string, ISP.ManifestRecord> bootAppFws, bool downgradeAllowed, ulong bluetoothAddress, ILogger logger)
        {
            return BootAppFactory.BuildMultipleBootApp(bootAppFws, string.Empty, 3, 2000, 2000, 25, 5, false, downgradeAllowed, bluetoothAddress, logger, false);
        }

        /// <summary>
        /// Virtual like the boot app builder; the callback passed in is what the query app calls
        /// when it finishes.
        /// </summary>
        protected virtual ApplicationLayer.MultipleBootApp BuildMultipleQueryNoEndApp(Dictionary<string, ISP.ManifestRecord> fws, ulong bluetoothAddress, ILogger logger, Action<bool> queryCompleted)
        {
            return BootAppFactory.BuildMultipleQueryNoEndApp(fws, string.Empty, 3, 2000, 2000, 25, bluetoothAddress, logger, queryCompleted);
        }
        /// <summary>
        /// Only the long range radio application images count as radio-module images.
        /// </summary>
        private static bool IsLrr(M1FirmwareTransferRequest.FirmwareType type)
        {
            switch (type)
            {
                case M1FirmwareTransferRequest.FirmwareType.FirmwareType_LRR_Application:
                case M1FirmwareTransferRequest.FirmwareType.FirmwareType_LRR_Application_UK:
                case M1FirmwareTransferRequest.FirmwareType.FirmwareType_LRR_Application_CSMA:
                    return true;
            }
            return false; 
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Called by the query app, and also called directly with false when the query is skipped
        /// after Cancel or fails to start.
        /// </summary>
        private void QueryCompleted(bool passed)
        {
            ResetPerformed = passed ? M1BluetoothResetStatus.kPassed : M1BluetoothResetStatus.kFailed;
        }
        /// <summary>
        /// false runs the query app and true runs the boot app. UpdateStarted is set before
        /// StartBootProc, so it stays true even if starting throws. Start errors are logged and end
        /// the current step as failed.
        /// </summary>
        private void StartUpdate(bool startBoot)
        {
			// After Cancel, a skipped query still settles ResetPerformed to kFailed, while a
			// skipped boot start leaves UpdateStarted false so that GetOverallStatus reports
			// kFailed.
			if (_cancelled)
			{
				if (!startBoot) QueryCompleted(false);
				return;
			}

            try
            {
                if (!startBoot) _queryApp.StartBootProc();

                if (startBoot)
                {
                    UpdateStarted = true;
                    _bootApp.StartBootProc();
                }
            }
            catch (Exception ex)
            {
                _logger.WriteLine(LoggingLevel.kWarning, "Failed to start boot app", ex);
                // A failed query start marks the reset as failed; a failed boot start sets
                // _startFailed instead, because UpdateStarted is already true at that point.
                if (startBoot) _startFailed = true; else QueryCompleted(false);
            }
        }
        #endregion

        #region IBootloader Member Functions
        public void Process_Step1()
        {
            // Repeated calls return at once, even after this step has finished or failed.
            if (_isStartingStep1) { return; }
            _isStartingStep1 = true;

            _logger.WriteLine(LoggingLevel.kWarning, "Process_Step1: _isStarting={0}", _isStartingStep1);

            var module = _bluetoothModuleFactory.GetModule();
            module.ResetTimeout = _resetTimeout;

            // Set before the asynchronous reset so that GetProgress reports rebooting until the
            // query app's callback replaces it.
            ResetPerformed = M1BluetoothResetStatus.kRebooting;
            module.ResetDeviceAsync(_info, (reset) =>
            {
                // A failed reset is only logged; the query app starts either way.
                if (!reset)
                {
                    _logger.WriteLine(LoggingLevel.kWarning, "Failed to restart device: {0} - {1}", _info.Address, _info.Name);
                }
                // Call Bootloader to get things going...
                StartUpdate(false);
            });
        }

        public void Process_Step2()
        {
            if (_isStartingStep2) { return; }
            _isStartingStep2 = true;

            _logger.WriteLine(LoggingLevel.kWarning, "Process_Step2: _isStarting={0}", _isStartingStep2);

            // Nothing here waits for Step1 or its query app to finish; the order of the two steps
            // is up to the caller.
            StartUpdate(true);
        }

        public void Cancel()
        {
            // Only the boot app is cancelled. A query that is already running is not stopped, but
            // one that has not started is skipped by StartUpdate.
            _bootApp.Cancel();
            _cancelled = true;
            // GetProgress then reports every stage as reached.
            CurrentStage = TotalStages;
        }

        /// <summary>
        /// Stays kExecutingStatus until the boot app completes, fails to start or is cancelled
        /// before it starts. Any result not listed below also maps to kExecutingStatus.
        /// </summary>
        private OperationStatus GetOverallStatus()
        {
            // Example: Cancel before Process_Step2 leaves UpdateStarted false, so this returns
            // kFailed although the boot app never ran; after the boot app has started,
            // cancellation shows up through its own results.
            if (_startFailed || (_cancelled && !UpdateStarted))
            {
                return OperationStatus.kFailed;
            }
            if (_bootApp.Completed)
            {
                var status = OperationStatus.kExecutingStatus;
                // kCancel maps to kFailed like the failure results, and kUnknown maps to kError.
                switch (_bootApp.Results)
                {
                    case ApplicationLayer.BootApp.BootResults.kPass:
                        status = OperationStatus.kCompleted;
                        break;
                    case ApplicationLayer.BootApp.BootResults.kFail:
                    case ApplicationLayer.BootApp.BootResults.kProcFail:
                    case ApplicationLayer.BootApp.BootResults.kComFail:
                    case ApplicationLayer.BootApp.BootResults.kScbaCmdFail:
                        status = OperationStatus.kFailed;
                        break;
                    case ApplicationLayer.BootApp.BootResults.kCancel:
                        status = OperationStatus.kFailed;
                        break;
                    case ApplicationLayer.BootApp.BootResults.kUnknown:
                        status = OperationStatus.kError;
                        break;
                }
                return status;
            }
            return OperationStatus.kExecutingStatus;
        }

        private M1IndividualStatus GetStatusFromProgress(ispbase.ApplicationLayer.Progress progress, int index, OperationStatus defaultStatus = OperationStatus.kExecutingStatus)
        {
            // The cast truncates, so a PercentComplete of 0.456 gives 45; _firmwares[index] throws
            // ArgumentOutOfRangeException if there are more progress entries than tuples.
            var stage = new M1IndividualStatus()
            {
                percent = (int)(progress.PercentComplete * 100),
                stage = index,
                reason = M1BluetoothFirmwareFailureReason.kNoError,
                status = defaultStatus,
                type = _firmwares[index].Item3
            };

            // A result not listed keeps the caller's default status and kNoError.
            switch (progress.Results)
            {
                case ApplicationLayer.BootApp.BootResults.kCancel:
                    // A cancelled image is flagged kCancelled only when the overall status failed,
                    // which GetProgress signals with a kPending default.
                    stage.reason = defaultStatus == OperationStatus.kPending ? M1BluetoothFirmwareFailureReason.kCancelled : M1BluetoothFirmwareFailureReason.kNoError;
                    break;
                case ApplicationLayer.BootApp.BootResults.kPass:
                    stage.status = OperationStatus.kCompleted;
                    stage.percent = 100;
                    break;
                // Install and transfer failures become kInterrupted at 100 percent, while the
                // three results below become kFailed and keep the reported percent.
                case ApplicationLayer.BootApp.BootResults.kFail:
                    stage.reason = M1BluetoothFirmwareFailureReason.kInstallFail;
                    stage.status = OperationStatus.kInterrupted;
                    stage.percent = 100;
                    break;
                case ApplicationLayer.BootApp.BootResults.kProcFail:
                    stage.reason = M1BluetoothFirmwareFailureReason.kDeviceTransferFail;
                    stage.status = OperationStatus.kInterrupted;
                    stage.percent = 100;
                    break;
                case ApplicationLayer.BootApp.BootResults.kScbaCmdFail: // LRR protocol failed
                    stage.reason = M1BluetoothFirmwareFailureReason.kRestartFail;
                    stage.status = OperationStatus.kFailed;
                    break;
                case ApplicationLayer.BootApp.BootResults.kComFail: // Connection broken - difference
                    stage.reason = M1BluetoothFirmwareFailureReason.kRestartFail;
                    stage.status = OperationStatus.kFailed;
                    break;
                case ApplicationLayer.BootApp.BootResults.kUnknown: // CommFailure Failed to complete the request...
                    stage.reason = M1BluetoothFirmwareFailureReason.kModuleRestartFailed;
                    stage.status = OperationStatus.kFailed;
                    break;
            }
            return stage;
        }
        public M1BluetoothFirmwareProgress GetProgress()
        {
            var progress = new M1BluetoothFirmwareProgress()
            {
                resetStatus = ResetPerformed,
                currentStage = CurrentStage,
                totalStages = TotalStages,
                status = GetOverallStatus()
            };

            // i follows the position in Progresses and serves as both the stage number and the
            // index into _firmwares.
            var i = 0;
            foreach (var prog in _bootApp.Progresses)
            {
                var defaultStatus = OperationStatus.kExecutingStatus; // Default state is kExecuting
                // The overall status sets each image's default: kFailed gives kPending, kError
                // gives kError, and anything else gives kExecutingStatus.
                if (progress.status == OperationStatus.kFailed)
                {
                    defaultStatus = OperationStatus.kPending;
                }
                else if (progress.status == OperationStatus.kError)
                {
                    defaultStatus = OperationStatus.kError;
                }
                progress.AddStatusesItem(GetStatusFromProgress(prog, i++, defaultStatus));
            }
            return progress;
        }
        #endregion
    }
}
