/*
 * Holds the view state of a Bluetooth firmware update for one device, with a bindable list of
 * per-firmware statuses keyed by stage number. The constructor creates one placeholder status for
 * each firmware the service reports it will program, numbered from 0 upward. Update then merges
 * each progress report into those entries and adds entries for stages not yet seen. Each report
 * also sets the device's overall status and reset status, from which WaitForReset and StatusColor
 * are derived. Subclasses can skip individual entries through IgnoreStatus and react to reported
 * firmware types through UpdateType, which runs after every merge.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Windows.Media;
using Caliburn.Micro;
using OperationStatus = Elronex.AlphaControl.Domain.AlphaService.RemoteDeviceServices.OperationStatus;
using Elronex.AlphaControl.Domain.AlphaService.RemoteDeviceServices;
using Elronex.AlphaControl.Domain.Models;
using Elronex.AlphaControl.Infrastructure.AlphaService;
using Elronex.AlphaControl.Infrastructure.AlphaService.RemoteDeviceServices;
using Elronex.AlphaControl.Properties;
using Elronex.Device.M1.Bt.Messages;
using Elronex.Library;
using NLog;

namespace Elronex.AlphaControl.Application.ViewModels.Dialogs
{
  /// <summary>
  /// Progress of one firmware image on one device. Every setter with a backing field raises a
  /// change notification, so values the wrapper assigns reach bound views at once.
  /// </summary>
  public class M1IndividualFirmwareUpdateStatus : PropertyChangedBase
  {
    private int _percent;
    private OperationStatus _status;
    private string _statusText;
    private string _name;
    private int _stage;
    private bool _validForUpdate;

    public int PercentDone
    {
      get { return _percent; }
      set
      {
        _percent = value;
        NotifyOfPropertyChange(() => PercentDone);
      }
    }

    public OperationStatus Status
    {
      get { return _status; }
      set
      {
        _status = value;
        NotifyOfPropertyChange(() => Status);
      }
    }

    public string Name
    {
      get { return _name;  }
      set
      {
        _name = value;
        NotifyOfPropertyChange(() => Name);
      }
    }

    public string StatusText
    {
      get { return _statusText; }
      set
      {
        _statusText = value;
        NotifyOfPropertyChange(() => StatusText);
      }
    }

    /// <summary>
    /// Key that M1FirmwareUpdateWrapper.Update uses to match incoming progress entries to this
    /// status.
    /// </summary>
    public int Stage
    {
      get { return _stage; }
      set
      {
        _stage = value; 
        NotifyOfPropertyChange(() => Stage);
      }
    }

    /// <summary>
    /// False when the device reports FirmwareType_None for this stage.
    /// </summary>
    public bool ValidForUpdate
    {
      get { return _validForUpdate; }
      set
      {
        _validForUpdate = value;
        NotifyOfPropertyChange(() => ValidForUpdate);
      }
    }

    /// <summary>
    /// Plain auto-property without change notification, set on every Update alongside Name.
    /// </summary>
    public M1FirmwareTransferRequest.FirmwareType Type { get; set; }
  }
    
  public class M1FirmwareUpdateWrapper : PropertyChangedBase
  {
    private readonly BindableCollection<M1IndividualFirmwareUpdateStatus> _statuses = new BindableCollection<M1IndividualFirmwareUpdateStatus>();
    /// <summary>
    /// A reason missing from this table produces a blank status text in GetUpdateStatusText rather
    /// than an error. Several reasons share a text: Firmware_Cancelled and
    /// Exception_While_Transferring both map to the cancelling text, and Could_Not_Read_Manifest
    /// and Not_Bluetooth_Update both map to the bad-file text.
    /// </summary>
    private readonly IDictionary<M1BluetoothFirmwareFailureReason, string> _btFailureReasonTexts = new Dictionary<M1BluetoothFirmwareFailureReason, string>
                                                                                                     {
                                                                                                       {
                                                                                                         M1BluetoothFirmwareFailureReason.Timed_Out,
                                                                                                         Resources.M1FirmwareStatus_TimedoutToService
                                                                                                         },
                                                                                                         {
                                                                                                           M1BluetoothFirmwareFailureReason.Could_Not_Read_Manifest,
                                                                                                           Resources.M1FirmwareStatus_BadFile
                                                                                                           },
                                                                                                           {
                                                                                                             M1BluetoothFirmwareFailureReason.Not_Bluetooth_Update,
                                                                                                             Resources.M1FirmwareStatus_BadFile
                                                                                                             },
                                                                                                             {
                                                                                                               M1BluetoothFirmwareFailureReason.Invalid_App_Version,
                                                                                                               Resources.M1FirmwareStatus_WrongUpdate
                                                                                                               },
                                                                                                               {
                                                                                                                 M1BluetoothFirmwareFailureReason.Firmware_Cancelled,
                                                                                                                 Resources.M1FirmwareStatus_Cancelling
                                                                                                                 },
                                                                                                                 {
                                                                                                                   M1BluetoothFirmwareFailureReason.Exception_While_Transferring,
                                                                                                                   Resources.M1FirmwareStatus_Cancelling
                                                                                                                   },
                                                                                                                   {
                                                                                                                     M1BluetoothFirmwareFailureReason.Could_Not_Connect_To_Service,
                                                                                                                     Resources.M1FirmwareStatus_DeviceFailedToRespond
                                                                                                                     },
                                                                                                                     {
                                                                                                                       M1BluetoothFirmwareFailureReason.Disconnected,
                                                                                                                       Resources.M1FirmwareStatus_DeviceFailedToRespond
                                                                                                                       },
                                                                                                                       {
                                                                                                                         M1BluetoothFirmwareFailureReason.Could_Not_Connect_To_Device,
                                                                                                                         Resources.M1FirmwareStatus_CouldNotConnect
                                                                                                                         },
                                                                                                                         {
                                                                                                                           M1BluetoothFirmwareFailureReason.Programming_Failed,
                                                                                                                           Resources.M1FirmwareStatus_ProgrammingFailed
                                                                                                                           },
                                                                                                                           {
                                                                                                                             M1BluetoothFirmwareFailureReason.Already_Up_To_Date,
                                                                                                                             Resources.M1FirmwareStatus_AlreadyUpToDate
                                                                                                                             },
                                                                                                                             {M1BluetoothFirmwareFailureReason.Invalid_Bootloader_Version, Resources.M1FirmwareStatus_IncompatibleBootloader}
                                                                                                   };

    protected readonly NLog.Logger Logger = NLogManager.GetLogger(typeof(M1FirmwareUpdateWrapper));

    private OperationStatus _status;
    
    public OperationStatus Status
    {
      get { return _status; }
      set
      { 
        _status = value;
        NotifyOfPropertyChange(() => Status);
      }
    }
    
    /// <summary>
    /// Returns an empty string when the device given to the constructor is not a Bluetooth model.
    /// </summary>
    public string Name { get  {
      if (_model == null)
      {
        return string.Empty;
      }
      return _model.Name;
    }}
    
    /// <summary>
    /// Null when the device passed to the constructor does not implement IBluetoothDeviceModel.
    /// </summary>
    private readonly IBluetoothDeviceModel _model;

    public long AddressAsLong {
      get { return _model.AddressAsLong; }
    }
    
    /// <summary>
    /// Returns Guid.Empty when there is no Bluetooth model.
    /// </summary>
    public Guid Guid
    {
      get
      {
        if (_model == null)
        {
          return Guid.Empty;
        }
        return _model.Id;
      }
    }

    public IObservableCollection<M1IndividualFirmwareUpdateStatus> Statuses
    {
      get { return _statuses; }
    }

    /// <summary>
    /// The model is cast with as, so a device that is not a Bluetooth model still gets a wrapper
    /// and its status entries, just with an empty name and id.
    /// </summary>
    public M1FirmwareUpdateWrapper(IBlockableDevice model, IM1FirmwareUpdateService updater)
    {
      var bluetoothModel = model as IBluetoothDeviceModel;
      if (bluetoothModel != null)
      {
        _model = bluetoothModel;
      }
      Logger.Info("creating M1FirmwareUpdateWrapper model " + (_model?.Name));
      Logger.Info(string.Format("NumberOfFirmwaresBeingProgrammed={0}", updater.NumberOfFirmwaresBeingProgrammed));
      CreateStatuses(updater);
    }

    protected void CreateStatuses(IM1FirmwareUpdateService updater)
    {
      Logger.Info(string.Format("NumberOfFirmwaresBeingProgrammed={0}", updater.NumberOfFirmwaresBeingProgrammed));
      // currentStage is a field whose initializer runs before the constructor body, so the first
      // call numbers stages 0, 1, 2 and so on. With three firmwares, the entries get stages 0, 1
      // and 2 and currentStage ends at 3; a later call continues from there.
      for (var i = 0; i < updater.NumberOfFirmwaresBeingProgrammed; ++i) {
        _statuses.Add(new M1IndividualFirmwareUpdateStatus
                        {
                          Stage = currentStage
                        });
        currentStage++;
      }
    }

    private M1BluetoothResetStatus _resetStatus;
    /// <summary>
    /// Setting the reset status also notifies WaitForReset and StatusColor, since both are computed
    /// from it and have no setters.
    /// </summary>
    public M1BluetoothResetStatus ResetStatus
    {
      get { return _resetStatus; }
      set
      {
        _resetStatus = value;
        NotifyOfPropertyChange(() => ResetStatus);
        NotifyOfPropertyChange(() => WaitForReset);
        NotifyOfPropertyChange(() => StatusColor);
      }
    }

    public bool WaitForReset
    {
      get { return _resetStatus == M1BluetoothResetStatus.Reset_Waiting; }
    }

    /// <summary>
    /// Builds a new opaque brush on each read. Pending, failed and success each have their own
    /// colour, and every other reset state, including Reset_Waiting, uses a shared default.
    /// </summary>
    public SolidColorBrush StatusColor
    {
      get
      {
        switch (_resetStatus)
        {
          case M1BluetoothResetStatus.Reset_Pending:
            return new SolidColorBrush(Color.FromArgb(0xff, 0xd8, 0xd8, 0));
          case M1BluetoothResetStatus.Reset_Failed:
            return new SolidColorBrush(Color.FromArgb(0xff, 0xff, 0, 0));
          case M1BluetoothResetStatus.Reset_Success:
            return new SolidColorBrush(Color.FromArgb(0xff, 0x00, 0x99, 0));
          default:
            return new SolidColorBrush(Color.FromArgb(0xff, 0x7f, 0x7f, 0x7f));
            }
      }
    }

    /// <summary>
    /// Merges one progress report in order: overall and reset status first, then each per-firmware
    /// entry, then the UpdateType hook with the same entries.
    /// </summary>
    public void Update(M1BluetoothFirmwareProgress progress)
    {
      ResetStatus = progress.resetStatus;
      Status = progress.status.AsOperationStatus();
      foreach (var status in progress.statuses)
      {
        // Entries are matched by stage; a stage that CreateStatuses did not create is appended as
        // a new entry and then updated like the others.
        var individualStatus =
          _statuses.FirstOrDefault(s => s.Stage == status.stage);
        if (individualStatus == null)
        {
          individualStatus = new M1IndividualFirmwareUpdateStatus
                               {
                                 Stage = status.stage
                               };
          _statuses.Add(individualStatus);
        }

        // When a subclass ignores an entry, its status, percentage and text keep their previous
        // values, but validity, type and name below are still refreshed.
        if (!IgnoreStatus(status))
        {
          individualStatus.Status = status.status.AsOperationStatus();
          individualStatus.PercentDone = status.percent;
          individualStatus.StatusText = GetUpdateStatusText(status);
        }
        individualStatus.ValidForUpdate = status.type != M1FirmwareTransferRequest.FirmwareType.FirmwareType_None;
        individualStatus.Type = status.type;
        // Only the listed types set a name, and the three LRR variants share one name. Any other
        // type, including FirmwareType_None, leaves the previous name in place.
        switch (status.type)
        {
          case M1FirmwareTransferRequest.FirmwareType.FirmwareType_CM_Display_Application:
            individualStatus.Name = Resources.M1FirmwareType_CM_Display_Application;
            break;
          case M1FirmwareTransferRequest.FirmwareType.FirmwareType_CM_Main_Application:
            individualStatus.Name = Resources.M1FirmwareType_CM_Main_Application;
            break;
          case M1FirmwareTransferRequest.FirmwareType.FirmwareType_CM_Display_Bootloader:
            individualStatus.Name = Resources.M1FirmwareType_CM_Display_Bootloader;
            break;
          case M1FirmwareTransferRequest.FirmwareType.FirmwareType_CM_Main_Bootloader:
            individualStatus.Name = Resources.M1FirmwareType_CM_Main_Bootloader;
            break;
          case M1FirmwareTransferRequest.FirmwareType.FirmwareType_LRR_Application:
          case M1FirmwareTransferRequest.FirmwareType.FirmwareType_LRR_Application_UK:
          case M1FirmwareTransferRequest.FirmwareType.FirmwareType_LRR_Application_CSMA:
            individualStatus.Name = Resources.M1FirmwareType_LRR_Application;
            break;
        }

      }

      UpdateType(progress.statuses);
    }

    /// <summary>
    /// Hook for subclasses; the base version accepts every entry.
    /// </summary>
    protected virtual bool IgnoreStatus(M1IndividualStatus status) { return false; }

    /// <summary>
    /// Next stage number that CreateStatuses assigns.
    /// </summary>
    private int currentStage = 0;
    /// <summary>
    /// Hook for subclasses, called at the end of every Update with the report's entries; the base
    /// version does nothing.
    /// </summary>
    public virtual void UpdateType(IEnumerable<M1IndividualStatus> statuses)
    {
    }

    /// <summary>
    /// Builds the text for one entry: a single space while in progress, the success text when
    /// passed, and otherwise the table text for the failure reason. It falls back to a single space
    /// when the reason is not in the table.
    /// </summary>
    private string GetUpdateStatusText(M1IndividualStatus status)
    {
      var statusText = " ";
      if (status.status.AsOperationStatus() != OperationStatus.InProgress)
      {
        if (status.status.AsOperationStatus() == OperationStatus.Passed)
        {
          statusText = Resources.M1FirmwareStatus_CompletedSuccessfully;
        }
        else if(_btFailureReasonTexts.ContainsKey(status.reason))
        {
          statusText = _btFailureReasonTexts[status.reason];
        }
      }
      return statusText;
    }
  }
}
