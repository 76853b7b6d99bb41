/*
 * Runs a dialog that downloads a datalog from a Bluetooth device, parses it and stores every
 * record not already in the database. PromptForDownload shows the prompt. StartDownload or
 * StartDownloadNoTime then hands Completed and ProgressMade to the service as callbacks. A passed
 * download keeps the bytes and runs AnalyzeLogBytes on a background action, which inserts the new
 * records and collects their IDs. At each stage the button flags and StatusText are set and
 * announced with NotifyOfPropertyChange. Cancel, Dismiss and OpenLog close the dialog through the
 * onDismissed callback, passing the collected IDs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Elronex.AlphaControl.Business_Infrastructure;
using Elronex.AlphaControl.Domain.AlphaService.RemoteDeviceServices;
using Elronex.AlphaControl.Domain.Models;
using Elronex.AlphaControl.Infrastructure.AlphaService;
using Elronex.AlphaControl.Properties;
using Elronex.AlphaService.Database;
using Elronex.AlphaService.Database.Models;
using Elronex.Library;
using Elronex.Library.Threading;
using System.Windows;
using System.Windows.Threading;

namespace Elronex.AlphaControl.Application.ViewModels.Dialogs
{
    public class G1DatalogDownloadDialogViewModel : ViewModelBase, IModelDialogViewModel
    {
        private readonly Domain.AlphaService.RemoteDeviceServices.IBluetoothModuleDeviceService _service;
        private readonly Action<bool, IEnumerable<Guid>> _onDismissed;
        /// <summary>
        /// Handle returned by DownloadLog; Cancel passes it back to CancelLogDownload.
        /// </summary>
        private Guid _downloadId;
        private readonly IBluetoothDeviceInfo _device;
        private readonly BottleSize _bottleSize;

        /// <summary>
        /// Set by Completed before the background action starts, because AnalyzeLogBytes reads it.
        /// </summary>
        private byte[] _logBytes;

        public string StatusText { get; private set; }
        public double DownloadProgress { get; private set; }
        public OperationStatus Status { get; private set; }
        public bool PromptVisible { get; private set; }
        public bool CancelVisible { get; private set; }
        public bool DismissVisible { get; private set; }
        public bool ShowLogVisible { get; private set; }

        public IEnumerable<FirmwareUpdateWrapper> Devices { get; private set; }

        /// <summary>
        /// IDs of the records AnalyzeLogBytes inserted. Its count decides ShowLogVisible, and
        /// Dismiss and OpenLog hand it to onDismissed.
        /// </summary>
        private readonly List<Guid> newRecords = new List<Guid>();

        /// <summary>
        /// All four button flags start hidden, so nothing shows until PromptForDownload runs.
        /// </summary>
        public G1DatalogDownloadDialogViewModel(Domain.AlphaService.RemoteDeviceServices.IBluetoothModuleDeviceService updater, Action<bool, IEnumerable<Guid>> onDismissed, IBluetoothDeviceInfo device, BottleSize bottleSize)
        {
            _service = updater;
            _onDismissed = onDismissed;
            _device = device;
            _bottleSize = bottleSize;
            PromptVisible = false;
            CancelVisible = false;
            DismissVisible = false;
            ShowLogVisible = false;
        }

        /// <summary>
        /// Status None tells Cancel to close the dialog at once instead of cancelling a download.
        /// </summary>
        public void PromptForDownload()
        {
            Status = OperationStatus.None;
            PromptVisible = true;
            CancelVisible = true;
            NotifyOfPropertyChange(() => Status);
            NotifyOfPropertyChange(() => PromptVisible);
            NotifyOfPropertyChange(() => CancelVisible);
        }

        public void StartDownload()
        {
            StartTheDownload(false);
        }

        public void StartDownloadNoTime()
        {
            StartTheDownload(true);
        }

        /// <summary>
        /// CancelVisible is left as PromptForDownload set it, so Cancel stays available while the
        /// download runs.
        /// </summary>
        private void StartTheDownload(bool dontSetTime)
        {
            Status = OperationStatus.InProgress;
            StatusText = Resources.LogDownloadProgress;
            PromptVisible = false;

            NotifyOfPropertyChange(() => Status);
            NotifyOfPropertyChange(() => StatusText);
            NotifyOfPropertyChange(() => PromptVisible);

            // The flag goes on the service before DownloadLog is called.
            _service.DontSetTime = dontSetTime;

            // The service later calls ProgressMade with progress values and Completed with the
            // outcome and the log bytes.
            _downloadId = _service.DownloadLog(_device, Completed, ProgressMade);
        }

        /// <summary>
        /// Runs on a background action. A failed ReadLog throws, so it ends in the same Failed
        /// state as any other exception.
        /// </summary>
        internal virtual void AnalyzeLogBytes()
        {
            try
            {
                var g1Log = new G1Log(ServiceLocator.Instance);

                if (g1Log.ReadLog(_logBytes, _bottleSize))
                {
                    // dump logs into database records!
                    var logs = g1Log.Data;
                    var count = logs.Count;
                    var i = 0;
                    foreach (var log in logs)
                    {
                        var newRecord = Filtering.DatalogFilteredViewModel.ConvertLogToDatalogRecord(log);

                        // A record that matches an existing one on log type, serial number, start,
                        // end and session number is skipped. Downloading the same device twice
                        // therefore imports nothing new.
                        if (
                            !RepositoryDatalogRecord.DoesDatalogExists(newRecord.LogType, newRecord.SerialNumber,
                                newRecord.StartOfRecord, newRecord.EndOfRecord, newRecord.SessionNumber))
                        {
                            // Each record is saved in its own repository. Records saved before an
                            // exception stay in the database, and their IDs stay in newRecords.
                            using (var repo = new DatabaseRepository<DatalogRecord>(true, true, true))
                            {
                                repo.Insert(newRecord);
                                repo.SaveChanges();
                                newRecords.Add(newRecord.ID);
                            }
                        }

                        // The import reuses DownloadProgress. With 4 logs it goes 0.25, 0.5, 0.75
                        // and 1.0. With no logs the loop body never runs, so there is no division
                        // by zero.
                        ProgressMade(++i / (double)count);
                    }
                }
                else
                {
                    throw new Exception("Couldn't read logs");
                }

                Status = OperationStatus.Passed;
                NotifyOfPropertyChange(() => Status);

                CancelVisible = false;
                DismissVisible = true;
                // The Open-log option appears only if at least one record was inserted, and the
                // status text then reports that count.
                ShowLogVisible = newRecords.Count > 0;
                if (ShowLogVisible)
                {
                    StatusText = string.Format(Elronex.AlphaControl.Properties.Resources.LogDownloadNumberImported, newRecords.Count);
                }
                else
                {
                    StatusText = Elronex.AlphaControl.Properties.Resources.LogDownloadNoNewLogs;
                }

                NotifyOfPropertyChange(() => StatusText);

                NotifyOfPropertyChange(() => CancelVisible);
                NotifyOfPropertyChange(() => DismissVisible);
                NotifyOfPropertyChange(() => ShowLogVisible);
            }
            catch (Exception e)
            {
                Status = OperationStatus.Failed;
                NotifyOfPropertyChange(() => Status);

                // Shows the exception message and stack trace to the user before the status text
                // changes.
                MessageBox.Show(e.Message + "\n" + e.StackTrace);

                StatusText = Resources.LogDownloadImportFailed;
                NotifyOfPropertyChange(() => StatusText);

                CancelVisible = false;
                DismissVisible = true;
                ShowLogVisible = false;

                NotifyOfPropertyChange(() => CancelVisible);
                NotifyOfPropertyChange(() => DismissVisible);
                NotifyOfPropertyChange(() => ShowLogVisible);
            }
        }

        /// <summary>
        /// On Passed, Status stays InProgress and all buttons are hidden until AnalyzeLogBytes sets
        /// Passed or Failed. Any other status is copied into Status and leaves only Dismiss
        /// visible.
        /// </summary>
        internal virtual void Completed(OperationStatus status, byte[] log)
        {
            if (status == OperationStatus.Passed)
            {
                // log is a msalog
                _logBytes = log;

                StatusText = Resources.LogDownloadImportingProgress;
                NotifyOfPropertyChange(() => StatusText);

                CancelVisible = false;
                DismissVisible = false;
                ShowLogVisible = false;

                NotifyOfPropertyChange(() => CancelVisible);
                NotifyOfPropertyChange(() => DismissVisible);
                NotifyOfPropertyChange(() => ShowLogVisible);

                var process = new BackgroundAction(AnalyzeLogBytes);
                process.Start("g1_datalog_download");
            }
            else
            {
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

        /// <summary>
        /// The import loop passes fractions of 1, for example 0.5 when half the logs are done.
        /// </summary>
        private void ProgressMade(double percent)
        {
            DownloadProgress = percent;
            NotifyOfPropertyChange(() => DownloadProgress);
        }

        /// <summary>
        /// In the prompt stage (None), the dialog closes with null IDs and the service is never
        /// called. During a download, Status becomes Cancelled before the service is asked to stop.
        /// In any other status, CancelLogDownload is still called with the last ID and Status is
        /// left unchanged.
        /// </summary>
        public void Cancel()
        {
            if(Status==OperationStatus.None){
                _onDismissed.Invoke(false,null);
                return;
            }

            if (Status == OperationStatus.InProgress)
            {
                Status = OperationStatus.Cancelled;
                NotifyOfPropertyChange(() => Status);
            }

            _service.CancelLogDownload(_downloadId);
        }

        public void Dismiss()
        {
            // Passes false, meaning do not open the log, along with any IDs imported so far.
            _onDismissed.Invoke(false, newRecords);
        }

        public void OpenLog()
        {
            // Same list as Dismiss, but true asks the caller to open the imported records.
            _onDismissed.Invoke(true, newRecords);
        }
    }
}
