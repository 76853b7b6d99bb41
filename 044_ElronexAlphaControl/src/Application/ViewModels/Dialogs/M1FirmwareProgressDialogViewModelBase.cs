/*
 * Base for dialogs that show firmware upload and programming progress from an M1 firmware update
 * service of type T. The constructor subscribes to the service's upload-progress,
 * programming-progress and programming-completed events; this class handles upload progress and
 * subclasses handle the other two. UploadStatus and StatusText track the upload phase, and the
 * failure-reason table gives subclasses text for each service failure reason. Cancel marks an
 * in-progress upload as cancelled and always forwards the request to the service. Dismiss runs the
 * callback supplied by the owner.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using Elronex.AlphaControl.Domain.AlphaService.RemoteDeviceServices;
using Elronex.AlphaControl.Infrastructure.AlphaService.RemoteDeviceServices;
using Elronex.AlphaControl.Interfaces;
using Elronex.AlphaControl.Properties;
using Elronex.Device.M1.Bt.Messages;
using OperationStatus = Elronex.AlphaControl.Domain.AlphaService.RemoteDeviceServices.OperationStatus;
using NLog;

namespace Elronex.AlphaControl.Application.ViewModels.Dialogs
{
  public abstract class M1FirmwareProgressDialogViewModelBase<T> : ViewModelBase, IModelDialogViewModel
    where T: IM1FirmwareUpdateService
  {
    public double UploadProgress { get; protected set; }
    public OperationStatus UploadStatus { get; protected set; }

    /// <summary>
    /// Lookup from failure reason to user-facing text for subclasses. Indexing it with a reason
    /// that is not listed throws KeyNotFoundException, so unlisted reasons need a ContainsKey or
    /// TryGetValue check.
    /// </summary>
    protected readonly IDictionary<M1BluetoothFirmwareFailureReason, string> _failureReasonStatusText = new Dictionary<M1BluetoothFirmwareFailureReason, string>
                                                                                                    {
                                                                                                      {M1BluetoothFirmwareFailureReason.Could_Not_Connect_To_Device, Resources.M1FirmwareStatus_CouldNotConnect},
                                                                                                      {M1BluetoothFirmwareFailureReason.Disconnected, Resources.M1FirmwareStatus_DeviceFailedToRespond},
                                                                                                      {M1BluetoothFirmwareFailureReason.Could_Not_Read_Manifest, Resources.M1FirmwareStatus_BadFile},
                                                                                                      {M1BluetoothFirmwareFailureReason.Could_Not_Connect_To_Service, Resources.M1FirmwareStatus_DeviceFailedToRespond},
                                                                                                      {M1BluetoothFirmwareFailureReason.Firmware_Cancelled, Resources.M1FirmwareStatus_Cancelling},
                                                                                                      {M1BluetoothFirmwareFailureReason.Not_Bluetooth_Update, Resources.M1FirmwareStatus_BadFile},
                                                                                                      {M1BluetoothFirmwareFailureReason.Invalid_App_Version, Resources.M1FirmwareStatus_WrongUpdate},
                                                                                                      {M1BluetoothFirmwareFailureReason.Programming_Failed, Resources.M1FirmwareStatus_ProgrammingFailed},
                                                                                                    };

    private string _statusText;

    public string StatusText
    {
      get { return _statusText; }
      // The setter raises the change notification itself, so assigning StatusText is enough to
      // refresh the view.
      protected set
      { 
        _statusText = value;
        NotifyOfPropertyChange(() => StatusText);
      }
    }

    public bool OkVisible { get; protected set; }

    protected readonly T _updater;
    protected readonly Action _onDismissed;

    /// <summary>
    /// Handlers are attached before the initial state is set, and every event the service raises
    /// from then on updates this dialog.
    /// </summary>
    protected M1FirmwareProgressDialogViewModelBase(T updater, Action onDismissed)
    {
      _updater = updater;
      _onDismissed = onDismissed;

      _updater.UploadProgressMade += UpdaterOnUploadProgressMade;
      _updater.ProgrammingProgressMade += UpdaterOnProgrammingProgressMade;
      _updater.ProgrammingCompleted += UpdaterOnProgrammingCompleted;

      OkVisible = false;
      UploadStatus = OperationStatus.InProgress;
      StatusText = Resources.M1FirmwareStatus_Starting;
    }

    protected void UpdaterOnUploadProgressMade(object sender,
                                                            M1UploadProgressMadeEventArgs uploadProgressMadeEventArgs)
    {
      // Progress is stored and notified even after cancelling, so the bar keeps moving while the
      // status and text stay on their cancelled values.
      UploadProgress = uploadProgressMadeEventArgs.PercentDone;
      if (UploadStatus != OperationStatus.Cancelled)
      {
        // A fraction below 1 keeps the upload in progress with uploading text. Reaching 1 marks
        // the upload passed and switches the text to programming. For example, 0.4 gives
        // InProgress and 1.0 gives Passed.
        UploadStatus = (UploadProgress < 1) ? OperationStatus.InProgress : OperationStatus.Passed;
        StatusText = (UploadProgress < 1) ? Resources.M1FirmwareStatus_UploadingFile : Resources.M1FirmwareStatus_ProgrammingDevices;
      }
      NotifyOfPropertyChange(() => UploadProgress);
      NotifyOfPropertyChange(() => UploadStatus);
    }

    /// <summary>
    /// Subclasses implement this to report programming progress; it runs on the service's
    /// ProgrammingProgressMade event.
    /// </summary>
    protected abstract void UpdaterOnProgrammingProgressMade(object sender,
                                                    M1ProgrammingProgressMadeEventArgs programmingProgressMadeEventArgs);

    /// <summary>
    /// Subclasses implement this to show the final outcome; it runs on the service's
    /// ProgrammingCompleted event.
    /// </summary>
    protected abstract void UpdaterOnProgrammingCompleted(object sender, M1ProgrammingCompleteEventArgs programmingCompleteEventArgs);

    public void Cancel()
    {
      Logger.Fatal("Cancel");
      // Only an upload still in progress is marked cancelled; a passed or failed upload keeps its
      // status, but the service is asked to cancel regardless.
      if (UploadStatus == OperationStatus.InProgress)
      {
        UploadStatus = OperationStatus.Cancelled;
        StatusText = Resources.M1FirmwareStatus_Cancelling;
        NotifyOfPropertyChange(() => UploadStatus);
      }
      _updater.Cancel();
    }

    public void Dismiss()
    {
      _onDismissed();
    }
  }

}
