/*
 * Shows stored SLS logs for one or more log IDs and builds print and PDF reports from the selected
 * session. The constructors record the IDs and collaborators, then subscribe the instance to the
 * event aggregator. When the view loads, each ID is read into an SlsLog, and the first data entry
 * of each log becomes an item. The short check text is derived from CurrentSession and is
 * re-announced on every selection change. Print and ExportPdf both take the model from
 * GetReportModel and cast it to SlsReportModel, which InitializeReportModel creates.
 */
namespace Elronex.AlphaControl.Application.ViewModels.TagWriter.Sls
{
    using Caliburn.Micro;
    using Elronex.AlphaControl.Application.ViewModels.TagWriter.AlphaLink;
    using Elronex.AlphaControl.Business_Infrastructure;
    using Elronex.AlphaControl.Domain;
    using Elronex.AlphaControl.Domain.AlphaService.RemoteDeviceServices;
    using Elronex.AlphaControl.Domain.Models;
    using Elronex.AlphaControl.Properties;
    using Elronex.AlphaControl.Reports;
    using Elronex.AlphaControl.Reports.Models;
    using Elronex.Library.Measures;
    using Elronex.AlphaControl.Reports.Domain;
    using Elronex.AlphaService.Database.Models;
    using Microsoft.Win32;
    using DevExpress.Xpf.Printing;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.Composition;
    using System.Linq;

    /// <summary>
    /// Exported as a non-shared IAlphaLinkSubViewModel part, so each import gets a new instance.
    /// </summary>
    [PartCreationPolicy(CreationPolicy.NonShared)]
    [Export(typeof(IAlphaLinkSubViewModel))]

    public class SlsLogViewModel : LogViewModelBase
    {
        /// <summary>
        /// Holds only the logs that were read successfully in OnViewLoaded, in LogIds order.
        /// </summary>
        private List<SlsLog> _logs;

        private readonly ISlsTagWriterDeviceService _service;

        /// <summary>
        /// This constructor takes a single log ID. The device service is optional and stays null
        /// when it is not supplied.
        /// </summary>
        [ImportingConstructor]
        public SlsLogViewModel(IEventAggregator messenger,
                                          Guid logID,
                                          IAppPrincipal principal,
                                          Action<IEventAggregator, IDisposable> goBack,
                                          IIncidentReportFactory reportFactory, 
                                          ISlsTagWriterDeviceService service = null) : base(reportFactory)
        {
            _messenger = messenger;
            LogIds.Add(logID);
            _service = service;
            _goback = goBack;
            _principal = principal;
            _logs = new List<SlsLog>();
            _messenger.Subscribe(this);
        }

        /// <summary>
        /// Like the constructor above, but it appends several IDs in the order they are enumerated.
        /// </summary>
        [ImportingConstructor]
        public SlsLogViewModel(IEventAggregator messenger,
                                          IEnumerable<Guid> logIds,
                                          IAppPrincipal principal,
                                          Action<IEventAggregator, IDisposable> goBack,
                                          IIncidentReportFactory reportFactory,
                                          ISlsTagWriterDeviceService service = null) : base(reportFactory)
        {
            _messenger = messenger;
            LogIds.AddRange(logIds);
            _service = service;
            _goback = goBack;
            _principal = principal;
            _logs = new List<SlsLog>();
            _messenger.Subscribe(this);
        }

        /// <summary>
        /// Printing requires the DataPrinting right, and PDF export reuses the same check.
        /// </summary>
        public bool CanPrint => _principal.HasAccessRight(AccessManagement.Enums.AccessRight.DataPrinting);

        public bool CanExportPdf => CanPrint;

        public DatalogType DatalogType { get; set; }

        /// <summary>
        /// With no sessions the result is the Unset text. Pass and Fail append the duration and
        /// pressure drop, Canceled gives its plain text, and any other value yields an empty
        /// string.
        /// </summary>
        public string ShortCheckResult
        {
            get
            {
                var shortCheckResult = DatalogViewModel.ShortCheckResults.Unset;
                if (LogSessions.Any())
                {
                    shortCheckResult = CurrentSession.ShortCheckResult;
                }

                string result = string.Empty;
                switch (shortCheckResult)
                {
                    case DatalogViewModel.ShortCheckResults.Unset:
                        result = Resources.IncidentLog_ShortCheckResult_Unset;
                        break;
                    case DatalogViewModel.ShortCheckResults.Canceled:
                        result = Resources.IncidentLog_ShortCheckResult_Canceled;
                        break;
                    case DatalogViewModel.ShortCheckResults.Pass:
                        result = GetShortCheckResult(Resources.IncidentLog_ShortCheckResult_Pass);
                        break;
                    case DatalogViewModel.ShortCheckResults.Fail:
                        result = GetShortCheckResult(Resources.IncidentLog_ShortCheckResult_Fail);
                        break;
                    default:
                        break;
                }

                return result;
            }
        }

        /// <summary>
        /// For example, a 30-second check with a drop of 5 gives "&lt;pass text&gt; (30 &lt;seconds
        /// text&gt; - 5 &lt;unit&gt;)", where the unit comes from _pressureUnits.
        /// </summary>
        private string GetShortCheckResult(string resourceString)
        {
            return $"{resourceString} ({ShortCheckDuration} {Resources.SecondsShort} - {ShortCheckPressureDrop} {_pressureUnits.Scale()})";
        }

        /// <summary>
        /// Start minus end, so a falling pressure gives a positive drop: start 100 and end 95 give
        /// 5.
        /// </summary>
        private int ShortCheckPressureDrop => CurrentSession.ShortCheckStart.Value.Value - CurrentSession.ShortCheckEnd.Value.Value;

        /// <summary>
        /// Convert.ToInt32 rounds to the nearest even integer, so 12.5 seconds becomes 12 and 13.5
        /// becomes 14.
        /// </summary>
        private int ShortCheckDuration => Convert.ToInt32(CurrentSession.ShortCheckEnd.TimeStamp.Subtract(CurrentSession.ShortCheckStart.TimeStamp).TotalSeconds);

        /// <summary>
        /// The short check text is read from the current session, so it is re-announced after every
        /// selection change.
        /// </summary>
        public override int SelectedIndex
        {
            get
            {
                return base.SelectedIndex;
            }
            set
            {
                base.SelectedIndex = value;
                NotifyOfPropertyChange(() => ShortCheckResult);
            }
        }
        /// <summary>
        /// Shows a preview window owned by the application's main window instead of printing
        /// directly.
        /// </summary>
        public override void Print()
        {
            var reportModel = (SlsReportModel)GetReportModel();
            var report = _reportFactory.GetReport(reportModel);

            PrintHelper.ShowPrintPreview(System.Windows.Application.Current.MainWindow, report);
        }

        /// <summary>
        /// If the dialog is cancelled, fileName stays empty and exportSucceeded stays true, so
        /// OpenExportedFile receives an empty name. Any exception from the dialog, report building
        /// or export is passed to FileExportFailed.
        /// </summary>
        public override IEnumerable<IResult> ExportPdf()
        {
            string fileName = string.Empty;
            bool exportSucceeded = true;
            Exception exportFailureException = null;
            try
            {
                var fileDialog = new SaveFileDialog() { Filter = "PDF|*.pdf", FileName = "Report.pdf" };
                if (fileDialog.ShowDialog() == true)
                {
                    fileName = fileDialog.FileName;
                    var reportModel = (SlsReportModel)GetReportModel();
                    var report = _reportFactory.GetReport(reportModel);

                    report.ExportToPdf(fileName);
                }
            }
            catch (Exception ex)
            {
                exportFailureException = ex;
                exportSucceeded = false;
            }
            return exportSucceeded ? OpenExportedFile(fileName) : FileExportFailed(exportFailureException);
        }

        /// <summary>
        /// Missing origin, start or end dates are stored as DateTime.MinValue.
        /// </summary>
        protected override IIncidentReportModel InitializeReportModel()
        {
            var reportModel = new SlsReportModel()
            {
                SerialNumber = SerialNumber,
                LogDownloadDate = Origin ?? DateTime.MinValue,
                IncidentStartDate = StartDate ?? DateTime.MinValue,
                IncidentEndDate = EndDate ?? DateTime.MinValue,
                ShortCheckResult = ShortCheckResult
            };

            return reportModel;
        }

        protected override void OnViewLoaded(object view)
        {
            base.OnViewLoaded(view);
            try
            {
                foreach (var id in LogIds)
                {
                    SlsLog log = new SlsLog();
                    // On the first failed read, an error is shown and the method returns, so
                    // Items, SelectedIndex and the refresh below are skipped, while logs read
                    // earlier stay in _logs.
                    if (!log.ReadLog(id))
                    {
                        Coroutine.BeginExecute(new Coroutines.MessengerErrorRoutine(Resources.AlphaScoutLogErrorReadingLog).GetEnumerator());
                        return;
                    }
                    _logs.Add(log);
                }

                // Logs with no data entries are dropped, and each log contributes only its first
                // entry.
                Items = _logs
                    .Select(l => l.Data.FirstOrDefault())
                    .Where(l => l != null)
                    .ToList();
            }
            catch (Exception ex)
            {
                Coroutine.BeginExecute(new Coroutines.MessengerErrorRoutine(Resources.AlphaScoutLogErrorReadingLog, ex.Message).GetEnumerator());
            }
            // Resets the selection to the first item. Passing an empty name to
            // NotifyOfPropertyChange signals that every property has changed.
            SelectedIndex = 0;
            NotifyOfPropertyChange(string.Empty);
        }
    }

}
