/*
 * Shows one or more G1 data logs, read by ID, and lets the user pick a cylinder size per session,
 * print or export a PDF, and export CSV files. Logs load in OnViewLoaded, after the bottle-size
 * list is built; each log's first data record becomes one entry in Items. SelectedIndex and
 * SelectedBottleIndex feed each other, and _lockSelectedBottleIndex breaks that loop. Changing the
 * bottle size writes it to the database, refreshes the matching logs and rebuilds Items. CSV
 * export asks for a folder, names the periodic and session files from a serial ID and the current
 * time, and writes them through the chosen export procedure.
 */
using Caliburn.Micro;
using Elronex.AccessManagement.Enums;
using Elronex.AlphaCIFSync.Models;
using Elronex.AlphaControl.Application.Coroutines;
using Elronex.AlphaControl.Business_Infrastructure;
using Elronex.AlphaControl.Domain;
using Elronex.AlphaControl.Domain.AlphaService.RemoteDeviceServices;
using Elronex.AlphaControl.Domain.Exporter;
using Elronex.AlphaControl.Domain.Models;
using Elronex.AlphaControl.Main.ViewModels;
using Elronex.AlphaControl.Reports;
using Elronex.AlphaControl.Reports.Domain;
using Elronex.AlphaControl.Reports.Models;
using Elronex.AlphaService.Database;
using Elronex.Library;
using Elronex.Library.Extensions;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using DevExpressPrintHelper = DevExpress.Xpf.Printing.PrintHelper;

namespace Elronex.AlphaControl.Application.ViewModels.TagWriter
{
    using Application.Messages;
    using AlphaLink;
    using Domain.Mapper;

    [PartCreationPolicy(CreationPolicy.NonShared)]
    [Export(typeof(IAlphaLinkSubViewModel))]
    public class G1LogViewModel : LogViewModelBase, IHandle<CultureChangeMessage>
    {
        /// <summary>
        /// One G1Log per entry in LogIds, filled in OnViewLoaded in the same order.
        /// </summary>
        List<G1Log> _logs;
        private int _selectedBottleIndex;
        /// <summary>
        /// While true, setting SelectedBottleIndex only stores and announces the value, without
        /// touching the session or the database.
        /// </summary>
        private bool _lockSelectedBottleIndex;
        /// <summary>
        /// Index 0 always holds the NON_GUID "None" entry, so the database sizes start at index 1.
        /// </summary>
        private IList<BottleSize> _bottleSizes;

        /// <summary>
        /// ID for the "None" cylinder entry that PrepareBottleSizes inserts at index 0.
        /// </summary>
        readonly Guid NON_GUID = Guid.Parse("{FFFFFFFF-FFFF-FFFF-FFFF-FFFFFFFFFFFF}");
        private bool? _isNfpa;
        private readonly IBluetoothModuleDeviceService _service;
        private readonly Action<IEventAggregator, IBluetoothModuleDeviceService> _backAction;

        [ImportingConstructor]
        public G1LogViewModel(IEventAggregator messenger, Guid logID, IAppPrincipal principal, Action<IEventAggregator, IBluetoothModuleDeviceService> goBack, IIncidentReportFactory reportFactory, IBluetoothModuleDeviceService service = null) : base(reportFactory)
        {
            _messenger = messenger;
            LogIds.Add(logID);
            _principal = principal;
            _service = service;
            _backAction = goBack;
            _logs = new List<G1Log>();
            ShowBreathingRateDiagram = IsNfpa;
            _messenger.Subscribe(this);
        }

        [ImportingConstructor]
        public G1LogViewModel(IEventAggregator messenger, IEnumerable<Guid> logIDs, IAppPrincipal principal, Action<IEventAggregator, IBluetoothModuleDeviceService> goBack, IIncidentReportFactory reportFactory, IBluetoothModuleDeviceService service = null) : base(reportFactory)
        {
            if (IsNfpa)
            {
                _eventLineSettings[DatalogViewModel.AlarmTypes.LowAirAlarm].LabelText = Properties.Resources.DatalogEventRemainingPressureBelow35Percent;
                _eventLineSettings[DatalogViewModel.AlarmTypes.MediumPressureAlarm].LabelText = Properties.Resources.DatalogEventRemainingPressureBelow50Percent;
            }
            _messenger = messenger;
            LogIds.AddRange(logIDs);
            _principal = principal;
            _service = service;
            _backAction = goBack;
            _logs = new List<G1Log>();
            ShowBreathingRateDiagram = IsNfpa;
            _messenger.Subscribe(this);
        }

        public bool IsNfpa
        {
            get
            {
                if (_isNfpa != null) return _isNfpa.Value;
                // Resolved and compared once; the result is cached in _isNfpa for every later
                // read.
                var mapper = Library.ServiceLocator.Instance.Resolve<IGlobalSettingMapper>();
                _isNfpa = mapper.PressureThresholdCompliance.Equals(PressureThresholdCompliance.Nfpa);
                return _isNfpa.Value;
            }
        }

        public override int SelectedIndex
        {
            get
            {
                return base.SelectedIndex;
            }

            set
            {
                // The base sets the selection first, so CurrentSession below refers to the newly
                // selected session.
                base.SelectedIndex = value;

                if (LogSessions.Count == 0)
                {
                    SelectedBottleIndex = -1;
                }
                else
                {
                    var index = 0;
                    // A session with no stored size keeps index 0, the "None" entry. FindIndex
                    // gives -1 if the stored ID is not in _bottleSizes.
                    if (CurrentSession.BottleSize != null)
                    {
                        index = _bottleSizes.FindIndex(b => b.ID.Equals(CurrentSession.BottleSize.ID));
                    }
                    // Locked so that mirroring the stored size does not write it back to the
                    // database. It also stops the SelectedBottleIndex setter, which itself sets
                    // SelectedIndex, from recursing without end.
                    _lockSelectedBottleIndex = true;
                    try
                    {
                        SelectedBottleIndex = index;
                    }
                    finally
                    {
                        _lockSelectedBottleIndex = false;
                    }
                }
            }
        }

        public bool CanPrint
        {
            get
            {
                // PDF export reuses this right, so both actions need the G1 access right.
                return _principal.HasAccessRight(AccessRight.G1);
            }
        }

        public bool CanExportPdf
        {
            get { return CanPrint; }
        }

        public int SelectedBottleIndex
        {
            get
            {
                return _selectedBottleIndex;
            }
            set
            {
                // The value is stored and announced even when locked, so the UI always shows the
                // chosen index.
                _selectedBottleIndex = value;
                NotifyOfPropertyChange(() => SelectedBottleIndex);

                if (_lockSelectedBottleIndex || CurrentSession == null)
                    return; //locked selection override

                // Index 0 ("None") and -1 both store null. For example, index 2 stores the second
                // size read from the database.
                CurrentSession.BottleSize = (_selectedBottleIndex > 0) ? _bottleSizes[_selectedBottleIndex] : null;
                using (var databaseRep = new RepositoryDatalogRecord(true, true, true))
                {
                    databaseRep.UpdateBottleSize(CurrentSession.ID, CurrentSession.BottleSize);
                }

                // Captured before Items is replaced so that the same row can be selected again
                // afterwards.
                int selectedIndex = SelectedIndex;

                //update all sessions
                _logs.Where(x => x.Data.Any(y => y.ID.Equals(CurrentSession.ID))).ForEach(l =>
                {
                    l.RefreshBreathingRate();
                });

                //refresh Items
                Items = _logs.Select(l => l.Data.FirstOrDefault()).Where(l => l != null).ToList();

                //restore item selection
                SelectedIndex = selectedIndex;
            }
        }

        public IEnumerable<String> BottleSizes
        {
            get
            {
                return _bottleSizes != null ? _bottleSizes.Select(c => c.Name) : Enumerable.Empty<String>();
            }
        }

        public override void Print()
        {
            // The cast fails if the report model is not a G1ReportModel.
            var model = (G1ReportModel)GetReportModel();
            // The report factory builds the printable report from the model, and DevExpress shows
            // it as a preview over the main window.
            var report = _reportFactory.GetReport(model);
            DevExpressPrintHelper.ShowPrintPreview(System.Windows.Application.Current.MainWindow, report);
        }

        public override IEnumerable<IResult> ExportPdf()
        {
            // If the dialog is cancelled, fileName stays empty and success stays true, so
            // OpenExportedFile gets an empty name.
            string fileName = string.Empty;
            bool success = true;
            Exception exc = null;
            try
            {
                var dialog = new Microsoft.Win32.SaveFileDialog { Filter = "PDF|*.pdf", FileName = "Report.pdf" };
                var result = dialog.ShowDialog();

                if (result.HasValue && result.Value)
                {
                    fileName = dialog.FileName;
                    var report = new G1Report((G1ReportModel)GetReportModel());
                    report.ExportToPdf(fileName);
                }
            }
            catch (Exception exception)
            {
                exc = exception;
                success = false;
            }

            if (success)
            {
                return OpenExportedFile(fileName);
            }
            else
            {
                return FileExportFailed(exc);
            }
        }

        public override void Back()
        {
            _backAction(_messenger, _service);
        }

        protected override Elronex.AlphaControl.Reports.Models.IIncidentReportModel InitializeReportModel()
        {
            var model = new G1ReportModel();

            model.SerialNumber = SerialNumber;
            // A missing date becomes DateTime.MinValue.
            model.LogDownloadDate = Origin.HasValue ? Origin.Value : DateTime.MinValue;
            model.IncidentStartDate = StartDate.HasValue ? StartDate.Value : DateTime.MinValue;
            model.IncidentEndDate = EndDate.HasValue ? EndDate.Value : DateTime.MinValue;

            return model;
        }

        protected override void OnViewLoaded(object view)
        {
            base.OnViewLoaded(view);

            try
            {
                // Must run before the logs load and before SelectedIndex is set, because the
                // SelectedIndex setter searches _bottleSizes.
                PrepareBottleSizes();

                foreach (var id in LogIds)
                {
                    var log = new G1Log(Library.ServiceLocator.Instance);
                    // The first log that fails to read stops the loop with an error message, so
                    // Items and the selection below are not set.
                    if (!log.ReadLog(id))
                    {
                        Coroutine.BeginExecute(new MessengerErrorRoutine(Properties.Resources.AlphaScoutLogErrorReadingLog, string.Empty).GetEnumerator());
                        return;
                    }
                    _logs.Add(log);
                }

                Items = _logs.Select(l => l.Data.FirstOrDefault()).Where(l => l != null).ToList();
            }
            catch (Exception ex)
            {
                Coroutine.BeginExecute(new MessengerErrorRoutine(Properties.Resources.AlphaScoutLogErrorReadingLog, ex.Message).GetEnumerator());
            }

            // Selecting row 0 syncs the bottle combo box to the first session, or sets it to -1
            // when there are no sessions.
            SelectedIndex = 0;

            NotifyOfPropertyChange(string.Empty); //refresh all IsEnabled
        }

        string ExportCsvFilename(string serialId, string exportPath, string exportKind)
        {
            // Gives serial + "_yyMMdd_HHmm_" + kind. For example, serial "S1" and kind "session"
            // give S1_<date>_<time>_session.csv beside exportPath.
            var fn = serialId + DateTime.Now.ToString("_yyMMdd_HHmm_") + exportKind;
            // GetDirectoryName drops the last path part, so exportPath must name a file or the
            // "\x" dummy that ExportExcel adds.
            return Path.Combine(Path.GetDirectoryName(exportPath), fn + ".csv");
        }

        private delegate void ExportProc(string periodicPath, string sessionPath);
        private delegate string SerialIdProc();

        public IEnumerable<IResult> ExportExcel()
        {
            return ExportExcel(ExportExcelSingleLog, SerialId);
        }

        public void Handle(CultureChangeMessage message)
        {
            // Only a completed change is handled. The "None" label is a localized resource, so the
            // list is rebuilt.
            if (message.Change.Equals(CultureChangeMessage.ChangeType.Changed))
            {
                var index = SelectedBottleIndex;
                // Locked while rebuilding so that PrepareBottleSizes' change notification does not
                // write a size to the database.
                _lockSelectedBottleIndex = true;
                try
                {
                    PrepareBottleSizes();
                }
                finally
                {
                    _lockSelectedBottleIndex = false;
                    // Set after unlocking, so this stores the previous index's size on the current
                    // session and refreshes Items.
                    SelectedBottleIndex = index;
                }
            }
        }

        public IEnumerable<IResult> ExportExcelAll()
        {
            return ExportExcel(ExportExcelMultipleLog, MultipleId);
        }

        bool UseFolderDialog => true;

        IEnumerable<IResult> ExportExcel(ExportProc exportProc, SerialIdProc serialIdProc)
        {
            string exportFile, periodicExportFile, sessionExportFile;

            // Always true here, so the folder dialog is used and the file-save branch is not
            // reached.
            if (UseFolderDialog)
            {
                var defaultFolder = Computer.PublicElronexFolder("alphaControl", "DataLog", true);
                var dialog = new System.Windows.Forms.FolderBrowserDialog { SelectedPath = defaultFolder, RootFolder = Environment.SpecialFolder.CommonDocuments };
                var result = dialog.ShowDialog();

                // Returning null when cancelled means no result runs and no file is written.
                if (result != System.Windows.Forms.DialogResult.OK)
                    return null;

                exportFile = dialog.SelectedPath;
                exportFile += "\\x"; // will be cut off by Path.GetDirectoryName in ExportCsvFilename
            }
            else
            {
                var dialog = new Microsoft.Win32.SaveFileDialog { Filter = "csv|*.csv", FileName = "Report.csv" };
                var result = dialog.ShowDialog();

                if (!result.HasValue || !result.Value)
                    return null;

                exportFile = dialog.FileName;
            }

            // SerialId or MultipleId is called only after the user has confirmed a destination.
            var id = serialIdProc();
            periodicExportFile = ExportCsvFilename(id, exportFile, "periodic");
            sessionExportFile = ExportCsvFilename(id, exportFile, "session");

            try
            {
                // Errors are shown through the messenger; the method then continues to
                // OpenExportedFile with both paths.
                exportProc(periodicExportFile, sessionExportFile);
            }
            catch (Exception exception)
            {
                Coroutine.BeginExecute(new MessengerErrorRoutine(Properties.Resources.AlphaScoutLogErrorReadingLog, exception.Message).GetEnumerator());
            }
            return OpenExportedFile(periodicExportFile, sessionExportFile);
        }

        string SerialId()
        {
            return SerialNumber;
        }


        string MultipleId()
        {
            // Distinct device serial numbers, taken from the first session of each log's raw
            // database.
            var sn = new List<uint>();
            foreach (var l in _logs)
            {
                var ssn = LogSerialNumber(l);
                if (sn.Contains(ssn)) continue;
                sn.Add(ssn);
            }

            // Logs from more than one device get "MultipleID" in the file names; otherwise the
            // view's SerialNumber is used.
            if (sn.Count > 1)
                return "MultipleID";
            return SerialNumber;
        }

        uint LogSerialNumber(G1Log log)
        {
            return log.RawRecordDatabase.Sessions().First().Config.serialNumber;
        }

        void ExportExcelSingleLog(string periodicPath, string sessionPath)
        {
            // Items[i] is the first data record of a log, so the match below finds the log behind
            // the selected row.
            var selectedItem = Items[SelectedIndex];

            var exporter = new CsvExporterNew((_logs.FirstOrDefault(l => l != null && selectedItem.Equals(l.Data.FirstOrDefault())))
                                                ?.RawRecordDatabase, CsvSeparator());

            // Both files are overwritten (append is false).
            using (var sw = new StreamWriter(periodicPath, false))
                sw.Write(exporter.ExportPeriodic());
            using (var sw = new StreamWriter(sessionPath, false))
                sw.Write(exporter.ExportSession());
        }

        void ExportExcelMultipleLog(string periodicPath, string sessionPath)
        {
            // All raw databases go to a single exporter, so each CSV covers every loaded log.
            var allLogs = new List<MIVANOR.Datalog.RecordDatabase<MIVANOR.Datalog.IG1DatalogSession>>();
            foreach (var log in _logs)
            {
                allLogs.Add(log.RawRecordDatabase);
            }
            var exporter = new CsvExporterNew(allLogs, CsvSeparator());
            {
                using (var sw = new StreamWriter(periodicPath, false))
                    sw.Write(exporter.ExportPeriodic());
                using (var sw = new StreamWriter(sessionPath, false))
                    sw.Write(exporter.ExportSession());
            }
        }

        string CsvSeparator()
        {
            // Uses the list separator of the installed UI culture, for example "," for en-US or
            // ";" for many European cultures, so the CSV opens with columns split in the local
            // spreadsheet settings.
            return CultureInfo.InstalledUICulture.TextInfo.ListSeparator;
        }

        private void PrepareBottleSizes()
        {
            var list = new List<BottleSize>();
            list.Add(new BottleSize() { ID = NON_GUID, Name = Properties.Resources.G1DataLogCylinderSizeNone });

            using (var rep = Library.ServiceLocator.Instance.Resolve<IDatabaseRepositoryFactory>().CreateBottleSizeRepository(true, true, true))
            {
                // Only NFPA sizes are read from the database, whatever the IsNfpa setting.
                list.AddRange(rep.Select(BottleStandard.NFPA));
            }

            _bottleSizes = list;
            NotifyOfPropertyChange(() => BottleSizes);
        }
    }
}
