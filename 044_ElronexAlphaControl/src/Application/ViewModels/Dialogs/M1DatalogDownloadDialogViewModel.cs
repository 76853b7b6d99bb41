/*
 * Downloads a data log from a Bluetooth device, imports its records into the database, and drives
 * the dialog's status text, progress bar and button visibility. StartDownload passes Completed and
 * ProgressMade to the service as callbacks. On success, Completed parses the bytes and, inside a
 * BackgroundAction, inserts each record not already stored, reusing ProgressMade to report import
 * progress. The ids of inserted records collect in newRecords and reach the caller through the
 * dismissal callback, whose first argument is true only when called from OpenLog.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using Elronex.AlphaControl.Application.Coroutines;
using Elronex.AlphaControl.Application.ViewModels.Filtering;
using Elronex.AlphaControl.Business_Infrastructure;
using Elronex.AlphaControl.Domain.AlphaService.RemoteDeviceServices;
using Elronex.AlphaControl.Infrastructure.AlphaService;
using Elronex.AlphaControl.Infrastructure.AlphaService.RemoteDeviceServices;
using Elronex.AlphaControl.Properties;
using Elronex.AlphaService.Database;
using Elronex.AlphaService.Database.Models;
using Elronex.Library;
using Elronex.Library.Threading;

namespace Elronex.AlphaControl.Application.ViewModels.Dialogs
{
  public class M1DatalogDownloadDialogViewModel : ViewModelBase, IModelDialogViewModel
  {
    private readonly IBluetoothModuleDeviceService _service;
    /// <summary>
    /// Dismiss calls this with false and OpenLog with true, each time passing the ids of records
    /// inserted during the import.
    /// </summary>
    private readonly Action<bool, IEnumerable<Guid>> _onDismissed;
    /// <summary>
    /// The id returned by DownloadLog; Cancel passes it back to the service to stop that download.
    /// </summary>
    private Guid _downloadId;
    private readonly List<Guid> newRecords = new List<Guid>();
    private readonly IBluetoothDeviceInfo _device;

    private readonly BottleSize _bottleSize;

    public string StatusText { get; private set; }
    public double DownloadProgress { get; private set; }
    public OperationStatus Status { get; private set; }
    public bool CancelVisible { get; private set; }
    public bool DismissVisible { get; private set;}
    public bool ShowLogVisible { get; private set; }
    public IEnumerable<FirmwareUpdateWrapper> Devices { get; private set; }

    private byte[] _logBytes;

    /// <summary>
    /// Starts in progress with only the cancel button shown; nothing is requested from the device
    /// until StartDownload is called.
    /// </summary>
    public M1DatalogDownloadDialogViewModel(
      IBluetoothModuleDeviceService updater,
      Action<bool, IEnumerable<Guid>> onDismissed,
      IBluetoothDeviceInfo device,
      BottleSize bottleSize)
    {
      _service = updater;
      _onDismissed = onDismissed;
      _device = device;
      _bottleSize = bottleSize;
      CancelVisible = true;
      DismissVisible = false;
      ShowLogVisible = false;
      Status = OperationStatus.InProgress;
    }

    public void StartDownload()
    {
      StatusText = Resources.LogDownloadProgress;
      NotifyOfPropertyChange(() => StatusText);

      // Completed receives the final status and the log bytes; ProgressMade receives fractional
      // progress while bytes arrive.
      _downloadId = _service.DownloadLog(_device, Completed, ProgressMade);
    }

    private void Completed(OperationStatus status, byte[] log)
    {
      // Any status other than Passed skips the import and is shown as a download failure in the
      // else branch.
      if (status == OperationStatus.Passed)
      {
        _logBytes = log;
        StatusText = Resources.LogDownloadImportingProgress;
        NotifyOfPropertyChange(() => StatusText);
        // All three buttons are hidden while the import runs, so it can be neither cancelled nor
        // dismissed until it ends.
        CancelVisible = false;
        DismissVisible = false;
        ShowLogVisible = false;
        NotifyOfPropertyChange(() => CancelVisible);
        NotifyOfPropertyChange(() => DismissVisible);
        NotifyOfPropertyChange(() => ShowLogVisible);
        new BackgroundAction(() =>
                  {
                    try
                    {
                      var m1Log = new M1Log();
                      // A header stamped with the current time is added to the raw bytes before
                      // parsing with the constructor's bottle size. A false result becomes an
                      // exception, so the catch block reports it like any other import error.
                      if (!m1Log.ReadLog(
                        CompressingDataLog.AddLogHeader(_logBytes, DateTime.Now), _bottleSize))
                      {
                        throw new Exception("Couldn't read logs");
                      }

                      var total = m1Log.Data.Count;
                      var count = 0;

                      foreach (var datalog in m1Log.Data)
                      {
                        var dat = DatalogFilteredViewModel.ConvertLogToDatalogRecord(datalog);
                        // A record is inserted only if no stored record has the same log type,
                        // serial number, start, end and session number, so downloading the same
                        // log again adds nothing.
                        if (
                          (RepositoryDatalogRecord.DoesDatalogExists(dat.LogType,
                                                                     dat.SerialNumber,
                                                                     dat.StartOfRecord, dat.EndOfRecord,
                                                                     dat.SessionNumber)) == false)
                        {
                          // Each new record is saved in its own repository instance before its id
                          // is recorded.
                          using (var repo = new DatabaseRepository<DatalogRecord>(true, true, true))
                          {
                            repo.Insert(dat);
                            repo.SaveChanges();
                            newRecords.Add(dat.ID);
                          }
                        }
                        // The prefix increment makes the last record report exactly 1; with 12
                        // records, the third reports 3/12 = 0.25. An empty log skips the loop, so
                        // no division happens.
                        ProgressMade((double)++count/total);
                      }

                      Status = OperationStatus.Passed;
                      NotifyOfPropertyChange(() => Status);
                      CancelVisible = false;
                      DismissVisible = true;
                      // The show-log button appears only when at least one new record was
                      // inserted, and the text then reports that count.
                      ShowLogVisible = newRecords.Count > 0;
                      StatusText = ShowLogVisible
                                     ? string.Format(Resources.LogDownloadNumberImported, newRecords.Count)
                                     : Resources.LogDownloadNoNewLogs;
                      NotifyOfPropertyChange(() => StatusText);
                      NotifyOfPropertyChange(() => CancelVisible);
                      NotifyOfPropertyChange(() => DismissVisible);
                      NotifyOfPropertyChange(() => ShowLogVisible);
                    }
                    catch(Exception e)
                    {
                      // Any exception from parsing or storage, including the read failure above,
                      // lands here. The message and stack trace are shown in an error dialog, and
                      // only the dismiss button remains.
                      Status = OperationStatus.Failed;
                      NotifyOfPropertyChange(() => Status);
                      ServiceLocator.Instance.Resolve<ICoRoutineFactory>().ErrorDialog(e.Message + "\n" + e.StackTrace);

                      StatusText = Resources.LogDownloadImportFailed;
                      NotifyOfPropertyChange(() => StatusText);
                      CancelVisible = false;
                      DismissVisible = true;
                      ShowLogVisible = false;
                      NotifyOfPropertyChange(() => CancelVisible);
                      NotifyOfPropertyChange(() => DismissVisible);
                      NotifyOfPropertyChange(() => ShowLogVisible);
                    }
                  }).Start("m1_datalog_download");
      }
      else
      {
        // The service's own status is kept, so a cancelled or failed download is shown as such.
        Status = status;
        NotifyOfPropertyChange(() => Status);
        StatusText = Resources.LogDownloadFailed;
        NotifyOfPropertyChange(() => StatusText);
        CancelVisible = false;
        DismissVisible = true;
        ShowLogVisible = false;
        NotifyOfPropertyChange(() => CancelVisible);
        NotifyOfPropertyChange(() => DismissVisible);
        NotifyOfPropertyChange(() => ShowLogVisible);
      }
    }

    private void ProgressMade(double percent)
    {
      DownloadProgress = percent;
      NotifyOfPropertyChange(() => DownloadProgress);
    }

    public void Cancel()
    {
      // The status changes to Cancelled only while the download is still in progress; the cancel
      // request goes to the service in either case.
      if (Status == OperationStatus.InProgress)
      {
        Status = OperationStatus.Cancelled;
        NotifyOfPropertyChange(()=> Status);
      }
      _service.CancelLogDownload(_downloadId);
    }

    public void Dismiss()
    {
      _onDismissed(false, newRecords);
    }

    public void OpenLog()
    {
      _onDismissed(true, newRecords);
    }
    
  }
}
