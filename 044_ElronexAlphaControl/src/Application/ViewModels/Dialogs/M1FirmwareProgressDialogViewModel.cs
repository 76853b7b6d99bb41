/*
 * Tracks a firmware update on several M1 devices at once. Each device the updater is programming
 * gets a wrapper, and each progress event is routed to the wrapper whose address matches. The
 * completion event closes out any unfinished statuses, shows OK and picks a summary text. Event
 * subscription, UploadStatus, OkVisible and the failure-reason table are inherited from the
 * generic base class.
 */
using System.Collections.Generic;
using System.Linq;
using Elronex.AlphaControl.Domain.AlphaService.RemoteDeviceServices;
using Elronex.AlphaControl.Infrastructure.AlphaService;
using Elronex.AlphaControl.Properties;
using Elronex.Device.M1.Bt.Messages;
using OperationStatus = Elronex.AlphaControl.Domain.AlphaService.RemoteDeviceServices.OperationStatus;

namespace Elronex.AlphaControl.Application.ViewModels.Dialogs
{
	public class M1FirmwareProgressDialogViewModel : M1FirmwareProgressDialogViewModelBase<IM1FirmwareUpdateService>
	{
		public IEnumerable<M1FirmwareUpdateWrapper> Devices { get; private set; }

		public M1FirmwareProgressDialogViewModel(IM1FirmwareUpdateService updater, System.Action onDismissed)
			: base(updater, onDismissed)
		{
			// ToArray builds the wrappers once, so every later progress update reaches these same
			// instances.
			Devices = _updater.DevicesBeingProgrammed.Select(t => new M1FirmwareUpdateWrapper(t, updater)).ToArray();
		}

		protected override void UpdaterOnProgrammingProgressMade(object sender, M1ProgrammingProgressMadeEventArgs programmingProgressMadeEventArgs)
		{
			if (programmingProgressMadeEventArgs.Progresses != null)
			{
				foreach (var progress in programmingProgressMadeEventArgs.Progresses)
				{
					// Progress reported for an address that is not in Devices is ignored.
					var device = Devices.FirstOrDefault(t => t.AddressAsLong == (long)progress.device.addressAsLong);
					device?.Update(progress);
				}
			}
		}

		protected override void UpdaterOnProgrammingCompleted(object sender, M1ProgrammingCompleteEventArgs programmingCompleteEventArgs)
		{
			// The handlers are detached first, so no late progress event can change the final
			// statuses set below.
			_updater.UploadProgressMade -= UpdaterOnUploadProgressMade;
			_updater.ProgrammingProgressMade -= UpdaterOnProgrammingProgressMade;
			_updater.ProgrammingCompleted -= UpdaterOnProgrammingCompleted;
			OkVisible = true;
			NotifyOfPropertyChange(() => OkVisible);
			// Devices still in progress when programming ends are marked Cancelled.
			foreach (var d in Devices.Where(d => d.Status == OperationStatus.InProgress))
			{
				d.Update(new M1BluetoothFirmwareProgress
				{
					status = OperationStatus.Cancelled.AsM1OperationStatus()
				});
			}
			if (UploadStatus == OperationStatus.InProgress)
			{
				UploadStatus = OperationStatus.Failed;
				NotifyOfPropertyChange(() => UploadStatus);
			}

			// When the run fails, the text comes from the error or the reason and the per-device
			// summary is skipped. A timeout takes priority over the reason table, and a reason
			// that is not in the table falls back to the device-failed-to-respond text.
			if (!programmingCompleteEventArgs.Passed)
			{
				if (programmingCompleteEventArgs.Error is System.TimeoutException)
				{
					StatusText = Resources.M1FirmwareStatus_TimedoutToService;
				}
				else
				{
					string statusText;
					StatusText = _failureReasonStatusText.TryGetValue(programmingCompleteEventArgs.Reason, out statusText) ? statusText : Resources.M1FirmwareStatus_DeviceFailedToRespond;
				}
				return;
			}

			// A run that passes still reports completed-with-error if any single device ended as
			// Failed.
			StatusText = Devices.Any(d => d.Status.Equals(OperationStatus.Failed)) ? Resources.M1FirmwareStatus_CompletedWithError : Resources.M1FirmwareStatus_CompletedSuccessfully;
		}
	}
}
