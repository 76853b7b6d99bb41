/*
 * Drives one M1 device through a staged LRR update dialog. The first programming run reports
 * through an M1LrrUpdateWrapper. When that run passes, the view model polls the switch model until
 * service mode is found, writes a setting, then re-attaches to the updater and runs step 3. The
 * first progress after that switches the wrapper into step 3, which narrows the statuses it shows,
 * and the completion of step 3 shows OK. A one-second timer advances the service-mode bar while
 * polling, and cancel or failure call the owner's onCancelled.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Timers;
using Elronex.AlphaControl.Application.ViewModels.Dialogs;
using Elronex.AlphaControl.Application.ViewModels.TagWriter.M1;
using Elronex.AlphaControl.Domain.AlphaService.RemoteDeviceServices;
using Elronex.AlphaControl.Infrastructure.AlphaService;
using Elronex.Device.M1.Bt.Messages;
using Elronex.AlphaControl.Properties;
using ELRONEX.Scba.M1;
using NLog;
using Timer = System.Timers.Timer;
using OperationStatus = Elronex.AlphaControl.Domain.AlphaService.RemoteDeviceServices.OperationStatus;
using M1OperationStatus = Elronex.Device.M1.Bt.Messages.OperationStatus;

namespace Elronex.AlphaControl.Application.ViewModels.Dialogs
{
	/// <summary>
	/// Splits the per-firmware statuses of one device into main, display and LRR rows for the view,
	/// and filters them depending on whether step 3 has started.
	/// </summary>
	public class M1LrrUpdateWrapper : M1FirmwareUpdateWrapper
	{
		/// <summary>
		/// Set by the dialog view model when the first progress event after Step3 arrives;
		/// IgnoreStatus and UpdateType read it.
		/// </summary>
		public bool InStep3 { get; set; }

		public M1IndividualFirmwareUpdateStatus DisplayApplication
		{
			get { return _displayApplication; }
			set
			{
				_displayApplication = value;
				NotifyOfPropertyChange(() => DisplayApplication);
			}
		}

		public M1IndividualFirmwareUpdateStatus MainApplication
		{
			get { return _mainApplication; }
			set
			{
				_mainApplication = value;
				NotifyOfPropertyChange(() => MainApplication);
			}
		}

		public M1IndividualFirmwareUpdateStatus LrrApplication
		{
			get { return _lrrApplication; }
			set
			{
				_lrrApplication = value;
				NotifyOfPropertyChange(() => LrrApplication);
			}
		}

		/// <summary>
		/// Starting rows, so the view has an entry for each application before any status arrives;
		/// UpdateType replaces them.
		/// </summary>
		private M1IndividualFirmwareUpdateStatus _lrrApplication = new M1IndividualFirmwareUpdateStatus()
		{
			Name = "Lrr",
			Status = OperationStatus.None,
			StatusText = string.Empty
		};

		private M1IndividualFirmwareUpdateStatus _mainApplication = new M1IndividualFirmwareUpdateStatus()
		{
			Name = "Main",
			Status = OperationStatus.None,
			StatusText = string.Empty
		};

		private M1IndividualFirmwareUpdateStatus _displayApplication = new M1IndividualFirmwareUpdateStatus()
		{
			Name = "Display",
			Status = OperationStatus.None,
			StatusText = string.Empty
		};

		/// <summary>
		/// The LRR firmware type to follow. It is the CSMA variant unless the updater's new region
		/// code is REGION_OTHER, in which case the constructor switches it to the plain LRR
		/// application type.
		/// </summary>
		private readonly M1FirmwareTransferRequest.FirmwareType _newLrrType = M1FirmwareTransferRequest.FirmwareType.FirmwareType_LRR_Application_CSMA;

		public M1LrrUpdateWrapper(IBlockableDevice model, M1BluetoothLrrUpdateService updater) : base(model, updater)
		{
			if (updater._newRegionCode == ExtendedDeviceInfo.RegionCodeEnum.REGION_OTHER)
			{
				_newLrrType = M1FirmwareTransferRequest.FirmwareType.FirmwareType_LRR_Application;
			}
		}

		protected override bool IgnoreStatus(M1IndividualStatus status)
		{
			// N/A statuses
			if (status.reason == M1BluetoothFirmwareFailureReason.Lrr_Not_Installed)
			{
				return true;
			}

			// In step 3, we need to only display the status for the LRR type
			return InStep3 && !(status.type == _newLrrType);
		}

		/// <summary>
		/// Picks each row from Statuses by firmware type; a type that is not present leaves its
		/// property unchanged.
		/// </summary>
		public override void UpdateType(IEnumerable<M1IndividualStatus> statuses)
		{
			var main = Statuses.FirstOrDefault(s => s.Type == M1FirmwareTransferRequest.FirmwareType.FirmwareType_CM_Main_Application);
			if (main != null)
			{
				MainApplication = main;
			}
			var display = Statuses.FirstOrDefault(s => s.Type == M1FirmwareTransferRequest.FirmwareType.FirmwareType_CM_Display_Application);
			if (display != null)
			{
				DisplayApplication = display;
			}
			var lrr = Statuses.FirstOrDefault(s => s.Type == _newLrrType);
			if (lrr != null)
			{
				// This changes the entry inside Statuses itself, so before step 3 the LRR row
				// always shows None, whatever the device reported.
				if (!InStep3)
				{
					lrr.Status = OperationStatus.None;
				}
				LrrApplication = lrr;
			}
		}
	}

	public class M1LrrUpdateProgressDialogViewModel : M1FirmwareProgressDialogViewModelBase<M1BluetoothLrrUpdateService>
	{
		public bool FailedVisible { get; protected set; }

		public M1LrrUpdateWrapper Device { get; private set; }

		public M1ServiceModeStatus ServiceModeStatus { get; private set; }

		public M1LrrModeStatus LrrModeStatus { get; private set; }

		/// <summary>
		/// Step3 sets setStep3, and the next progress event for the tracked device consumes it and
		/// sets inStep3. As a result, inStep3 turns true only once step-3 progress arrives, not at
		/// the moment Step3 is called.
		/// </summary>
		private bool setStep3 = false;
		private bool inStep3 = false;
		private readonly M1FirmwareSwitchViewModel _model;
		private readonly Action _onCancelled;
		/// <summary>
		/// Ticks every 1000 ms while service mode is being polled; each tick nudges the
		/// service-mode bar through IncPercents.
		/// </summary>
		private readonly Timer _serviceModeTimer;
		/// <summary>
		/// Once CancelServiceMode sets this, any pending CheckServiceMode callback ends the polling
		/// loop.
		/// </summary>
		private bool serviceModeCancelled;

		public M1LrrUpdateProgressDialogViewModel(M1BluetoothLrrUpdateService updater, Action onDismissed, Action onCancelled, M1FirmwareSwitchViewModel model) : base(updater, onDismissed)
		{
			_model = model;
			_onCancelled = onCancelled;
			_serviceModeTimer = new Timer(1000);
			_serviceModeTimer.Elapsed += ServiceModeTimer;
			serviceModeCancelled = false;

			// Only the first device the updater programs is tracked; First throws if the updater
			// has none.
			Device = new M1LrrUpdateWrapper(_updater.DevicesBeingProgrammed.First(), updater);

			ServiceModeStatus = new M1ServiceModeStatus();
			LrrModeStatus = new M1LrrModeStatus();
		}

		protected override void UpdaterOnProgrammingProgressMade(object sender, M1ProgrammingProgressMadeEventArgs programmingProgressMadeEventArgs)
		{
			var progress = programmingProgressMadeEventArgs.Progresses.FirstOrDefault();
			if (progress != null)
			{
				// Each firmware status is logged at Error level when the overall status is Failed,
				// and at Debug level otherwise.
				var statuses = new List<M1IndividualStatus>(progress.statuses);
				Logger.Info(string.Format("status: {0}, resetStatus: {1}, statuses: {2}", progress.status, progress.resetStatus, statuses.Count));
				statuses.ForEach(s =>
				{
					if (progress.status == M1OperationStatus.Failed)
					{
						Logger.Error(string.Format("  {0}: {1}: {2}: {3}", s.type, s.status, s.percent, s.stage));
					}
					else
					{
						Logger.Debug(string.Format("  {0}: {1}: {2}: {3}", s.type, s.status, s.percent, s.stage));
					}
				});
				if (Device.AddressAsLong == (long)progress.device.addressAsLong)
				{
					// The first progress after Step3 switches the wrapper into step 3 before
					// Update runs, so this update is already filtered to the LRR type.
					if (setStep3)
					{
						setStep3 = false;
						inStep3 = true;
						Device.InStep3 = true;
					}
					Device.Update(progress);
				}
				// The Failed check looks at every progress entry, whether or not its address
				// matches the tracked device.
				if (progress.status == M1OperationStatus.Failed)
				{
					UpdateFailed();
				}
			}
		}

		private void UpdateFailed()
		{
			FailedVisible = true;
			NotifyOfPropertyChange(() => FailedVisible);
			StatusText = Resources.M1FirmwareStatus_DeviceFailedToRespond;
		}

		protected override void UpdaterOnProgrammingCompleted(object sender, M1ProgrammingCompleteEventArgs programmingCompleteEventArgs)
		{
			Logger.Info($"M1LrrUpdateProgressDialogViewModel UpdaterOnProgrammingCompleted Passed={programmingCompleteEventArgs.Passed} Error={programmingCompleteEventArgs.Error} Reason={programmingCompleteEventArgs.Reason}");

			// Detaching here means nothing reaches this view model between the first run and step
			// 3. Step3 attaches the progress and completion handlers again, but not the upload
			// handler.
			_updater.UploadProgressMade -= UpdaterOnUploadProgressMade;
			_updater.ProgrammingProgressMade -= UpdaterOnProgrammingProgressMade;
			_updater.ProgrammingCompleted -= UpdaterOnProgrammingCompleted;
			if (Device.Status == OperationStatus.InProgress)
			{
				Device.Update(new M1BluetoothFirmwareProgress
				{
					status = OperationStatus.Cancelled.AsM1OperationStatus()
				});
			}
			if (UploadStatus == OperationStatus.InProgress)
			{
				UploadStatus = OperationStatus.Failed;
				NotifyOfPropertyChange(() => UploadStatus);
			}

			if (!programmingCompleteEventArgs.Passed)
			{
				if (programmingCompleteEventArgs.Error is TimeoutException)
				{
					StatusText = Resources.M1FirmwareStatus_TimedoutToService;
				}
				else
				{
					string statusText;
					StatusText = _failureReasonStatusText.TryGetValue(programmingCompleteEventArgs.Reason, out statusText) ? statusText : Resources.M1FirmwareStatus_DeviceFailedToRespond;
				}
			}
			else
			{
				// Even when the run passed, a device left at CouldNotConnect shows the connect
				// error and the failed button, and stops before service mode or OK.
				if (Device.Status == OperationStatus.CouldNotConnect)
				{
					StatusText = Resources.M1FirmwareStatus_CouldNotConnect;
					FailedVisible = true;
					NotifyOfPropertyChange(() => FailedVisible);
					return;
				}
				// Before step 3, a passing run leaves StatusText unchanged; the summary text is
				// set only when step 3 completes.
				if (inStep3)
				{
					StatusText = Device.Status.Equals(OperationStatus.Failed) ? Resources.M1FirmwareStatus_CompletedWithError : Resources.M1FirmwareStatus_CompletedSuccessfully;
				}
			}
			Logger.Info("M1LrrUpdateProgressDialogViewModel StatusText=" + StatusText);
			if (inStep3)
			{
				OkVisible = true;
				NotifyOfPropertyChange(() => OkVisible);
				return;
			}
			// After the first run passes, the timer starts and FindCompleted(false) sends the
			// first CheckServiceMode request. If the device ended in any other status, nothing
			// further happens.
			if (Device.Status == OperationStatus.Passed)
			{
				_serviceModeTimer.Start();
				FindCompleted(false);
			}
		}

		private void ServiceModeTimer(object sender, ElapsedEventArgs e)
		{
			ServiceModeStatus.IncPercents();
		}

		/// <summary>
		/// Serves both as the start of the loop and as the CheckServiceMode callback. A false
		/// result marks service mode in progress and asks again, passing itself as the callback.
		/// Example: if the checks return false, false, true, CheckServiceMode is called three
		/// times, then the timer stops and SetRegion runs.
		/// </summary>
		private void FindCompleted(bool found)
		{
			if (serviceModeCancelled)
			{
				Logger.Warn("FindCompleted serviceModeCancelled");
				return;
			}
			Logger.Info($"FindCompleted {found}");
			if (found)
			{
				_serviceModeTimer.Stop();
				ServiceModeStatus.Status = OperationStatus.Passed;
				SetRegion();
			}
			else
			{
				ServiceModeStatus.Status = OperationStatus.InProgress;
				_model.CheckServiceMode(FindCompleted);
			}
		}

		/// <summary>
		/// Step3 is the continuation of WriteSetting, so step 3 begins only after the write calls
		/// back.
		/// </summary>
		private void SetRegion()
		{
			Logger.Info("M1LrrUpdateProgressDialogViewModel => SetRegion");
			LrrModeStatus.Status = OperationStatus.InProgress;
			_model.WriteSetting(Step3);
		}

		/// <summary>
		/// The handlers that were detached on completion are attached again before RunStep3 starts,
		/// so step-3 events reach this view model.
		/// </summary>
		public void Step3()
		{
			Logger.Info("M1LrrUpdateProgressDialogViewModel => Step3");
			LrrModeStatus.Status = OperationStatus.Passed;
			setStep3 = true;
			_updater.ProgrammingProgressMade += UpdaterOnProgrammingProgressMade;
			_updater.ProgrammingCompleted += UpdaterOnProgrammingCompleted;
			_updater.RunStep3();
		}

		/// <summary>
		/// Only resets the service-mode bar to zero and marks it in progress; it neither starts the
		/// timer nor issues a new CheckServiceMode call.
		/// </summary>
		public void RetryServiceMode()
		{
			ServiceModeStatus.ResetPercent();
			ServiceModeStatus.Status = OperationStatus.InProgress;
		}

		public void CancelServiceMode()
		{
			// Setting this before anything else makes the next FindCompleted callback return
			// without polling again.
			serviceModeCancelled = true;
			_serviceModeTimer.Stop();
			ServiceModeStatus.Status = OperationStatus.Cancelled;
			_onCancelled();
		}

		public void Failed()
		{
			_onCancelled();
		}
	}
}
