/*
 * Shows the live progress of a multi-device firmware update in a dialog and turns the updater's
 * progress and failure codes into bindable, localised text, colours and visibility values. The
 * dialog view model subscribes to three updater events when it is built. Upload-progress events
 * drive the top-level upload status. Programming-progress events are routed by device address to
 * one FirmwareUpdateWrapper per device, which keeps one IndividualFirmwareUpdateStatus row per
 * programming stage. The completion event unsubscribes all three handlers, swaps the Cancel button
 * for OK, and writes a final summary. The wrapper reads the static G1FirmwareUpdaterState to
 * decide which device is highlighted and how failures are coloured.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using Caliburn.Micro;
using OperationStatus = Elronex.AlphaControl.Domain.AlphaService.RemoteDeviceServices.OperationStatus;
using Elronex.AlphaControl.Domain.AlphaService.RemoteDeviceServices;
using Elronex.AlphaControl.Domain.G1Bluetooth;
using Elronex.AlphaControl.Domain.Models;
using Elronex.AlphaControl.Infrastructure.AlphaService;
using Elronex.AlphaControl.Properties;
using Elronex.AlphaService.G1.Bt;
using Elronex.Device.G1.Bt.Messages;

namespace Elronex.AlphaControl.Application.ViewModels.Dialogs
{
    /// <summary>
    /// One row of a device's progress display, identified by Stage and rebuilt from each progress
    /// report by FirmwareUpdateWrapper.Update.
    /// </summary>
    public class IndividualFirmwareUpdateStatus : PropertyChangedBase
    {
        private int _percent;

        private OperationStatus _status;

        private string _statusText;

        private string _name;

        private int _stage;

        /// <summary>
        /// Set by the owning wrapper so that a change of Status can make the wrapper refresh its
        /// AnimationVisibility.
        /// </summary>
        public FirmwareUpdateWrapper Parent { get; set; }

        public int PercentDone
        {
            get { return _percent; }
            set
            {
                _percent = value;
                NotifyOfPropertyChange(()=> PercentDone);
            }
        }

        /// <summary>
        /// Besides raising its own change, this also re-raises ExtraVisibility and asks the parent
        /// to recompute AnimationVisibility, because both are derived from this value.
        /// </summary>
        public OperationStatus Status
        {
            get { return _status; }
            set
            {
                _status = value;
                NotifyOfPropertyChange(()=> Status);
                NotifyOfPropertyChange(() => ExtraVisibility);
                Parent?.UpdateVisibility();
            }
        }

        public string Name
        {
            get { return _name; }
            set
            {
                _name = value;
                NotifyOfPropertyChange(()=> Name);
            }
        }

        /// <summary>
        /// Collapsed while the status still holds the enum's default value, and visible once any
        /// other status has been assigned.
        /// </summary>
        public Visibility ExtraVisibility
        {
            get
            {
                return _status != default(OperationStatus) ? Visibility.Visible : Visibility.Collapsed;
            }
        }

        public string StatusText
        {
            get { return _statusText; }
            set
            {
                _statusText = value;
                NotifyOfPropertyChange(()=> StatusText);
            }
        }

        /// <summary>
        /// Zero-based stage index, used by FirmwareUpdateWrapper.Update to match incoming per-stage
        /// reports to existing rows.
        /// </summary>
        public int Stage
        {
            get { return _stage; }
            set
            {
                _stage = value;
                NotifyOfPropertyChange(()=> Stage);
            }
        }

    }

    /// <summary>
    /// Per-device view state for the progress dialog: an overall status, a reset status with its
    /// colour, and a list of stage rows.
    /// </summary>
    public class FirmwareUpdateWrapper : PropertyChangedBase
    {
        /// <summary>
        /// Stays null when the device passed to the constructor is not an IBluetoothDeviceModel;
        /// Name and Guid then fall back to empty values.
        /// </summary>
        private readonly IBluetoothDeviceModel _model;

        private OperationStatus _status;

        /// <summary>
        /// Backing list for Statuses; rows are created in the constructor and also added on demand
        /// by Update.
        /// </summary>
        internal readonly BindableCollection<IndividualFirmwareUpdateStatus> _statuses = new BindableCollection<IndividualFirmwareUpdateStatus>();

        private G1BluetoothResetStatus _resetStatus;

        public OperationStatus Status
        {
            get { return _status; }
            set
            {
                _status = value;
                NotifyOfPropertyChange(() => Status);
                NotifyOfPropertyChange(()=> AnimationSize);
            }
        }

        /// <summary>
        /// Draws the device that the updater is currently working on at size 30 and every other
        /// device at 15. This is re-raised whenever Status changes, so it picks up the shared
        /// current address on each progress update.
        /// </summary>
        public double AnimationSize
        {
            get
            {
                return ((long) G1FirmwareUpdaterState.CurrentAddressAsLong == _model.AddressAsLong) ? 30 : 15;
            }
        }

        /// <summary>
        /// The animation is visible only until any stage row has left the default status; from then
        /// on the rows' own displays take over.
        /// </summary>
        public Visibility AnimationVisibility
        {
            get
            {
                return Statuses.Where(status => status.Status != default(OperationStatus))
                    .Any()
                    ? Visibility.Collapsed
                    : Visibility.Visible;
            }
        }

        /// <summary>
        /// Called by the stage rows, because a change in any single row can flip this aggregate
        /// value.
        /// </summary>
        public void UpdateVisibility()
        {
            NotifyOfPropertyChange(() => AnimationVisibility);
        }

        /// <summary>
        /// Pre-creates one row per firmware the updater is programming, with stages 0 to N-1; for
        /// example, three firmwares give stages 0, 1 and 2 before any progress arrives.
        /// </summary>
        public FirmwareUpdateWrapper(IBlockableDevice model, IG1FirmwareUpdateService updater)
        {
            if (model is IBluetoothDeviceModel)
                _model = (IBluetoothDeviceModel)model;

            for (int i = 0; i < updater.NumberOfFirmwaresBeingProgrammed; i++)
            {
                Statuses.Add(new IndividualFirmwareUpdateStatus { Parent = this, Stage = i });
            }
        }

        /// <summary>
        /// Returns an empty string when the wrapped device is not a Bluetooth model.
        /// </summary>
        public string Name
        {
            get
            {
                return _model == null ? string.Empty : _model.Name;
            }
        }

        public Int64 AddressAsLong
        {
            get
            {
                return _model.AddressAsLong;
            }
        }

        public Guid Guid
        {
            get
            {
                return _model == null ? Guid.Empty : _model.Id;
            }
        }

        public IObservableCollection<IndividualFirmwareUpdateStatus> Statuses
        {
            get { return _statuses; }
        }

        public G1BluetoothResetStatus ResetStatus
        {
            get { return _resetStatus; }
            set
            {
                _resetStatus = value;
                NotifyOfPropertyChange(()=> ResetStatus);
                NotifyOfPropertyChange(()=> WaitForReset);
                NotifyOfPropertyChange(()=> StatusColor);
            }
        }

        /// <summary>
        /// True only in the Reset_Waiting state. It is re-raised together with ResetStatus so the
        /// view updates both in step.
        /// </summary>
        public bool WaitForReset
        {
            get { return _resetStatus == G1BluetoothResetStatus.Reset_Waiting; }
        }

        /// <summary>
        /// Maps the reset state to a new brush on each read: pending is RGB 216,216,0 and success
        /// is 0,153,0. A failure is grey (191) while the updater is in step 1 and red otherwise.
        /// Any other state gives the neutral grey 127.
        /// </summary>
        public SolidColorBrush StatusColor
        {
            get
            {
                switch (_resetStatus)
                {
                    case G1BluetoothResetStatus.Reset_Pending:
                        return new SolidColorBrush(Color.FromArgb(255, 216, 216, 0));
                    case G1BluetoothResetStatus.Reset_Failed:
                        return G1FirmwareUpdaterState.IsInStep1 ? new SolidColorBrush(Color.FromArgb(255, 191, 191, 191)) : new SolidColorBrush(Color.FromArgb(255, 255, 0, 0));
                    case G1BluetoothResetStatus.Reset_Success:
                        return new SolidColorBrush(Color.FromArgb(255, 0, 153, 0));
                    default:
                        return new SolidColorBrush(Color.FromArgb(255, 127, 127, 127));
                }
            }
        }

        /// <summary>
        /// Copies the device-level reset and overall status first, then applies each per-stage
        /// report to its row. Because the Status setter re-raises AnimationSize, every report also
        /// refreshes the highlight.
        /// </summary>
        public void Update(G1BluetoothFirmwareProgress progress)
        {
            ResetStatus = progress.resetStatus;
            Status = progress.status.AsOperationStatus();

            foreach (var status in progress.statuses)
            {
                // A report whose stage has no row yet gets a new row appended, so stages beyond
                // the constructor's count are still shown.
                var ui = Statuses.FirstOrDefault(s => s.Stage == status.stage);
                if (ui == null)
                {
                    ui = new IndividualFirmwareUpdateStatus {Parent = this, Stage = status.stage};
                    Statuses.Add(ui);
                }

                ui.Status = status.status.AsOperationStatus();
                ui.PercentDone = status.percent;
                ui.Name = GetModuleName(status.type);
                ui.StatusText = GetUpdateStatusText(status);
            }
        }

        /// <summary>
        /// Returns the localised module name for a firmware type, or null for any type that is not
        /// listed here.
        /// </summary>
        public static string GetModuleName(G1FirmwareTransferRequest.FirmwareType firmwareType)
        {
            switch (firmwareType)
            {
                case G1FirmwareTransferRequest.FirmwareType.FirmwareType_SSM:
                    return Resources.G1FirmwareType_SecondStageModule;
                case G1FirmwareTransferRequest.FirmwareType.FirmwareType_CM:
                    return Resources.G1FirmwareType_ControlModule;
                case G1FirmwareTransferRequest.FirmwareType.FirmwareType_PM:
                    return Resources.G1FirmwareType_PowerModule;
                case G1FirmwareTransferRequest.FirmwareType.FirmwareType_CM_Graphics:
                    return Resources.G1FirmwareType_ControlModuleGraphics;
                case G1FirmwareTransferRequest.FirmwareType.FirmwareType_TIC:
                    return Resources.G1FirmwareType_TIC;
                case G1FirmwareTransferRequest.FirmwareType.FirmwareType_TIC_Data:
                    return Resources.G1FirmwareType_TICData;
                default:
                    return null;
            }
        }

        /// <summary>
        /// Builds the text shown under a single stage. It returns a single space while the stage is
        /// InProgress, the success text when it has Passed, and otherwise a text chosen from the
        /// failure reason. Reasons not covered by the switch also leave the single space.
        /// </summary>
        private string GetUpdateStatusText(G1IndividualStatus status)
        {
            string resourceToUse = " ";
            if (status.status.AsOperationStatus() != OperationStatus.InProgress)
            {
                if (status.status.AsOperationStatus() == OperationStatus.Passed)
                    resourceToUse = Resources.G1FirmwareStatus_CompletedSuccessfully;
                else
                {
                    switch (status.reason)
                    {
                        case G1BluetoothFirmwareFailureReason.G1BluetoothFirmwareFailureReason_Timeout:
                            resourceToUse = Resources.G1FirmwareStatus_TimedoutToService;
                            break;
                        case G1BluetoothFirmwareFailureReason.Could_Not_Read_Manifest:
                        case G1BluetoothFirmwareFailureReason.BlBlLockedOutOfDate:
                            resourceToUse = Resources.G1FirmwareStatus_BadFile;
                            break;
                        case G1BluetoothFirmwareFailureReason.G1BluetoothFirmwareFailureReason_Incompatible:
                            resourceToUse = Resources.G1FirmwareStatus_WrongUpdate;
                            break;
                        // NoProgrammingRequired shares the cancelling text with Cancelled.
                        case G1BluetoothFirmwareFailureReason.NoProgrammingRequired:
                        case G1BluetoothFirmwareFailureReason.G1BluetoothFirmwareFailureReason_Cancelled:
                            resourceToUse = Resources.G1FirmwareStatus_Cancelling;
                            break;
                        case G1BluetoothFirmwareFailureReason.G1BluetoothFirmwareFailureReason_TimeoutConnect:
                        case G1BluetoothFirmwareFailureReason.DeviceTimeout:
                            resourceToUse = Resources.G1FirmwareStatus_DeviceFailedToRespond;
                            break;
                        case G1BluetoothFirmwareFailureReason.Could_Not_Connect_To_Service:
                            resourceToUse = Resources.G1FirmwareStatus_CouldNotConnect;
                            break;
                        case G1BluetoothFirmwareFailureReason.Programming_Failed:
                            resourceToUse = Resources.G1FirmwareStatus_ProgrammingFailed;
                            break;
                        case G1BluetoothFirmwareFailureReason.G1BluetoothFirmwareFailureReason_GroupReject:
                            resourceToUse = Resources.G1FirmwareStatus_IncompatibleBootloader;
                            break;
                        case G1BluetoothFirmwareFailureReason.G1BluetoothFirmwareFailureReason_VersionReject:
                            resourceToUse = Resources.G1FirmwareStatus_AlreadyUpToDate;
                            break;
                    }
                }
            }

            return resourceToUse;
        }
    }

    /// <summary>
    /// Dialog view model that lives for one firmware update run. It stays subscribed to the updater
    /// from construction until the ProgrammingCompleted event.
    /// </summary>
    public class FirmwareProgressDialogViewModel : ViewModelBase, IModelDialogViewModel
    {
        private readonly IG1FirmwareUpdateService _updater;

        private readonly Action _onDismissed;

        private string _statusText;

        /// <summary>
        /// Fraction of the file uploaded, where 1 or more means complete. Like the other
        /// auto-properties with a private setter, it raises its change notification by hand at the
        /// places where it is set.
        /// </summary>
        public double UploadProgress { get; private set; }

        public OperationStatus UploadStatus { get; private set; }

        public string StatusText
        {
            get { return _statusText; }
            private set
            {
                _statusText = value;
                NotifyOfPropertyChange(()=> StatusText);
            }
        }

        /// <summary>
        /// Only one of the two buttons is shown: Cancel while the run is active, and OK after
        /// ProgrammingCompleted.
        /// </summary>
        public bool CancelVisible { get; private set; }
        public bool OkVisible { get; private set; }
        public IEnumerable<FirmwareUpdateWrapper> Devices { get; private set; } 

        /// <summary>
        /// Handlers are attached before anything else is initialised. The device wrappers are
        /// materialised with ToArray so that progress updates reach the same instances the view is
        /// bound to.
        /// </summary>
        public FirmwareProgressDialogViewModel(IG1FirmwareUpdateService updater, Action onDismissed)
        {
            _updater = updater;
            _onDismissed = onDismissed;

            _updater.UploadProgressMade += UpdaterOnUploadProgressMade;
            _updater.ProgrammingProgressMade += UpdaterOnProgrammingProgressMade;
            _updater.ProgrammingCompleted += UpdaterOnProgrammingCompleted;

            CancelVisible = true;
            OkVisible = false;
            Devices = _updater.DevicesBeingProgrammed.Select(t => new FirmwareUpdateWrapper(t, updater)).ToArray();

            UploadStatus = OperationStatus.InProgress;
            StatusText = Resources.G1FirmwareStatus_Starting;
        }

        /// <summary>
        /// Takes the new upload fraction and derives the status and text from it. For example, 0.4
        /// gives InProgress with the uploading text, and 1.0 gives Passed with the
        /// programming-devices text.
        /// </summary>
        internal void UpdaterOnUploadProgressMade(object sender, UploadProgressMadeEventArgs uploadProgressMadeEventArgs)
        {
            UploadProgress = uploadProgressMadeEventArgs.PercentDone;
            // After Cancel has set the status to Cancelled, later upload events still move the
            // progress value but no longer change the status or the text.
            if (UploadStatus != OperationStatus.Cancelled)
            {
                UploadStatus = UploadProgress < 1 ? OperationStatus.InProgress : OperationStatus.Passed;
                StatusText = UploadProgress < 1 ? Resources.G1FirmwareStatus_UploadingFile : Resources.G1FirmwareStatus_ProgrammingDevices;
            }
            NotifyOfPropertyChange(()=> UploadProgress);
            NotifyOfPropertyChange(()=> UploadStatus);
        }

        /// <summary>
        /// Ignores events with no progress list. Each progress entry refreshes the dialog text from
        /// the shared updater state and is routed to the wrapper with the same device address.
        /// Entries for addresses that match no wrapper are dropped.
        /// </summary>
        internal void UpdaterOnProgrammingProgressMade(object sender, ProgrammingProgressMadeEventArgs programmingProgressMadeEventArgs)
        {
            if (programmingProgressMadeEventArgs.Progresses != null)
            {
                foreach (var progress in programmingProgressMadeEventArgs.Progresses)
                {
                    // During step 1 the text names the module being reset, for example the
                    // resetting text followed by the control module name. Outside step 1 it shows
                    // the generic programming text.
                    StatusText = G1FirmwareUpdaterState.IsInStep1
                        ? Resources.G1FirmwareStatus_ResettingModules + ": " +
                          FirmwareUpdateWrapper.GetModuleName(G1FirmwareUpdaterState.CurrentFirmwareType)
                        : Resources.G1FirmwareStatus_ProgrammingDevices;
                    NotifyOfPropertyChange(() => StatusText);

                    var progressWrapper =
                        Devices.FirstOrDefault(t => t.AddressAsLong == (long)progress.device.addressAsLong);
                    progressWrapper?.Update(progress);
                }
            }
        }

        /// <summary>
        /// Final handler for the run, and the point where the dialog switches from the Cancel
        /// button to the OK button.
        /// </summary>
        private void UpdaterOnProgrammingCompleted(object sender, ProgrammingCompleteEventArgs programmingCompleteEventArgs)
        {
            // Detaching all three handlers here means events raised by the updater after
            // completion no longer change this dialog.
            _updater.UploadProgressMade -= UpdaterOnUploadProgressMade;
            _updater.ProgrammingProgressMade -= UpdaterOnProgrammingProgressMade;
            _updater.ProgrammingCompleted -= UpdaterOnProgrammingCompleted;

            CancelVisible = false;
            OkVisible = true;
            NotifyOfPropertyChange(()=> CancelVisible);
            NotifyOfPropertyChange(()=> OkVisible);

            // Any device whose overall status is still InProgress is given a synthetic progress
            // report with status Cancelled, so no device is left looking active.
            foreach (var device in Devices.Where(t => t.Status == OperationStatus.InProgress))
            {
                device.Update(new G1BluetoothFirmwareProgress{status = OperationStatus.Cancelled.AsG1OperationStatus()});
            }

            // An upload that never reached 1 is shown as Failed. An upload already marked
            // Cancelled or Passed keeps its status.
            if (UploadStatus == OperationStatus.InProgress)
            {
                UploadStatus = OperationStatus.Failed;
                NotifyOfPropertyChange(()=> UploadStatus);
            }

            // A TimeoutException in Error takes priority over Reason. Reasons not listed, such as
            // GroupReject, VersionReject and NoProgrammingRequired, fall to the
            // device-failed-to-respond text, unlike the per-stage mapping.
            if (!programmingCompleteEventArgs.Passed)
            {
                // On a passed run, the summary is CompletedWithError if any device's overall
                // status is Failed. Devices that were just marked Cancelled above do not count.
                if (programmingCompleteEventArgs.Error is TimeoutException)
                    StatusText = Resources.G1FirmwareStatus_TimedoutToService;
                else if (programmingCompleteEventArgs.Reason == G1BluetoothFirmwareFailureReason.Could_Not_Connect_To_Service)
                    StatusText = Resources.G1FirmwareStatus_CouldNotConnect;
                else if (programmingCompleteEventArgs.Reason == G1BluetoothFirmwareFailureReason.DeviceTimeout)
                    StatusText = Resources.G1FirmwareStatus_DeviceFailedToRespond;
                else if (programmingCompleteEventArgs.Reason == G1BluetoothFirmwareFailureReason.Could_Not_Read_Manifest)
                    StatusText = Resources.G1FirmwareStatus_BadFile;
                else if (programmingCompleteEventArgs.Reason == G1BluetoothFirmwareFailureReason.G1BluetoothFirmwareFailureReason_TimeoutConnect)
                    StatusText = Resources.G1FirmwareStatus_DeviceFailedToRespond;
                else if (programmingCompleteEventArgs.Reason == G1BluetoothFirmwareFailureReason.G1BluetoothFirmwareFailureReason_Cancelled)
                    StatusText = Resources.G1FirmwareStatus_Cancelling;
                else if (programmingCompleteEventArgs.Reason == G1BluetoothFirmwareFailureReason.BlBlLockedOutOfDate)
                    StatusText = Resources.G1FirmwareStatus_BadFile;
                else if (programmingCompleteEventArgs.Reason == G1BluetoothFirmwareFailureReason.G1BluetoothFirmwareFailureReason_Incompatible)
                    StatusText = Resources.G1FirmwareStatus_WrongUpdate;
                else if (programmingCompleteEventArgs.Reason == G1BluetoothFirmwareFailureReason.Programming_Failed)
                    StatusText = Resources.G1FirmwareStatus_ProgrammingFailed;
                else
                    StatusText = Resources.G1FirmwareStatus_DeviceFailedToRespond;
            }
            else
                StatusText = Devices.Any(d => d.Status.Equals(OperationStatus.Failed))
                    ? Resources.G1FirmwareStatus_CompletedWithError
                    : Resources.G1FirmwareStatus_CompletedSuccessfully;
        }

        /// <summary>
        /// Asks the updater to stop. The dialog closes only through Dismiss after completion.
        /// </summary>
        public void Cancel()
        {
            // The local state changes only while the upload is still running. Once it is
            // Cancelled, the upload handler leaves the status alone and the completion handler no
            // longer turns it into Failed.
            if (UploadStatus == OperationStatus.InProgress)
            {
                UploadStatus = OperationStatus.Cancelled;
                StatusText = Resources.G1FirmwareStatus_Cancelling;
                NotifyOfPropertyChange(()=> UploadStatus);
            }

            // Called on every Cancel, including after the upload has finished, so programming can
            // be stopped too.
            _updater.Cancel();
        }

        /// <summary>
        /// Hands control back to the creator through the callback supplied to the constructor.
        /// </summary>
        public void Dismiss()
        {
            _onDismissed();
        }
    }
}
