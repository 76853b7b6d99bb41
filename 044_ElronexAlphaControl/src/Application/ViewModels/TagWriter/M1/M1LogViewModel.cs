/*
 * Shows one or more downloaded M1 logs and turns the selected session into a printable or PDF
 * incident report. Both constructors store the messenger, principal, back delegate and optional
 * device service, queue the log ids and subscribe to the messenger. No log is read until the view
 * loads. OnViewLoaded then reads each id through M1Log, fills Items with the first data entry of
 * each log and selects index 0, which drives the session-dependent ShortCheckResult and CpsMode
 * properties. Print and ExportPdf both get the report model from the base class, which builds it
 * through InitializeReportModel, and pass it to the report factory.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Windows;
using Caliburn.Micro;
using DevExpress.Xpf.Printing;
using Microsoft.Win32;
using Elronex.AccessManagement.Enums;
using Elronex.AlphaControl.Application.Coroutines;
using Elronex.AlphaControl.Application.ViewModels.TagWriter.AlphaLink;
using Elronex.AlphaControl.Business_Infrastructure;
using Elronex.AlphaControl.Domain;
using Elronex.AlphaControl.Domain.AlphaService.RemoteDeviceServices;
using Elronex.AlphaControl.Domain.Models;
using Elronex.AlphaControl.Reports;
using Elronex.AlphaControl.Reports.Domain;
using Elronex.AlphaControl.Reports.Models;
using Elronex.Library.Measures;

namespace Elronex.AlphaControl.Application.ViewModels.TagWriter.M1
{
    /// <summary>
    /// Non-shared creation gives each import its own instance, so each set of log ids keeps its own
    /// back delegate.
    /// </summary>
    [PartCreationPolicy(CreationPolicy.NonShared)]
    [Export(typeof(IAlphaLinkSubViewModel))]
    public class M1LogViewModel : LogViewModelBase
    {
        private readonly List<M1Log> _logs;
        private readonly IBluetoothModuleDeviceService _service;
        /// <summary>
        /// Back calls this with the messenger and service, so the code that opened this view
        /// decides where going back leads.
        /// </summary>
        private readonly Action<IEventAggregator, IBluetoothModuleDeviceService> _backAction;

        [ImportingConstructor]
        public M1LogViewModel(IEventAggregator messenger,
                              Guid logID,
                              IAppPrincipal principal,
                              Action<IEventAggregator, IBluetoothModuleDeviceService> goBack,
                              IIncidentReportFactory reportFactory,
                              IBluetoothModuleDeviceService service = null)
            : base(reportFactory)
        {
            _messenger = messenger;
            LogIds.Add(logID);
            _service = service;
            _backAction = goBack;

            _principal = principal;

            _logs = new List<M1Log>();
            ShowBreathingRateDiagram = true;

            _messenger.Subscribe(this);
        }

        /// <summary>
        /// Works like the single-id constructor but queues several log ids, and each is read in
        /// turn when the view loads.
        /// </summary>
        [ImportingConstructor]
        public M1LogViewModel(IEventAggregator messenger,
                              IEnumerable<Guid> logIds,
                              IAppPrincipal principal,
                              Action<IEventAggregator, IBluetoothModuleDeviceService> goBack,
                              IIncidentReportFactory reportFactory,
                              IBluetoothModuleDeviceService service = null)
            : base(reportFactory)
        {
            _messenger = messenger;
            LogIds.AddRange(logIds);
            _service = service;
            _backAction = goBack;

            _principal = principal;

            _logs = new List<M1Log>();
            ShowBreathingRateDiagram = true;

            _messenger.Subscribe(this);
        }

        /// <summary>
        /// This guard for Print is true only when the current principal holds the Print access
        /// right.
        /// </summary>
        public bool CanPrint
        {
            get
            {
                return _principal.HasAccessRight(AccessRight.Print);
            }
        }

        /// <summary>
        /// PDF export is allowed to exactly the same users as printing.
        /// </summary>
        public bool CanExportPdf
        {
            get { return CanPrint; }
        }

        public string ShortCheckResult
        {
            get
            {
                // With no sessions, CurrentSession is not read and the Unset text is shown.
                switch (LogSessions.Any() ? CurrentSession.ShortCheckResult : DatalogViewModel.ShortCheckResults.Unset)
                {
                    case DatalogViewModel.ShortCheckResults.Canceled:
                        return Properties.Resources.IncidentLog_ShortCheckResult_Canceled;

                    case DatalogViewModel.ShortCheckResults.Pass:
                        // Pass and Fail add the measured duration and pressure drop, while
                        // Canceled and Unset show only their text.
                        return GetShortCheckResult(Properties.Resources.IncidentLog_ShortCheckResult_Pass);

                    case DatalogViewModel.ShortCheckResults.Fail:
                        return GetShortCheckResult(Properties.Resources.IncidentLog_ShortCheckResult_Fail);

                    default:
                        return Properties.Resources.IncidentLog_ShortCheckResult_Unset;
                }
            }
        }

        public bool CpsMode
        {
            get { return CurrentSession?.CpsMode ?? false; }
        }

        private string GetShortCheckResult(string resourceString)
        {
            // For example, 60 seconds and a drop from 300 to 280 give "<pass text> (60 <seconds
            // label> - 20 <unit>)", with the labels taken from resources and the pressure scale.
            return $"{resourceString} ({ShortCheckDuration} {Properties.Resources.SecondsShort} - {ShortCheckPressureDrop} {_pressureUnits.Scale()})";
        }

        private int ShortCheckPressureDrop
        {
            // This subtracts the end value from the start value, so a falling pressure gives a
            // positive drop. It reads both readings from the current session.
            get { return CurrentSession.ShortCheckStart.Value.Value - CurrentSession.ShortCheckEnd.Value.Value; }
        }

        private int ShortCheckDuration
        {
            // Convert.ToInt32 rounds the elapsed seconds to the nearest integer, with halves going
            // to even, so 59.5 s becomes 60.
            get { return Convert.ToInt32(CurrentSession.ShortCheckEnd.TimeStamp.Subtract(CurrentSession.ShortCheckStart.TimeStamp).TotalSeconds); }
        }

        public override int SelectedIndex
        {
            get
            {
                return base.SelectedIndex;
            }
            set
            {
                // ShortCheckResult and CpsMode both read CurrentSession, so they are raised again
                // whenever the selection changes.
                base.SelectedIndex = value;

                NotifyOfPropertyChange(() => ShortCheckResult);
                NotifyOfPropertyChange(() => CpsMode);
            }
        }

        public override void Print()
        {
            // The cast holds because InitializeReportModel below creates an M1ReportModel.
            var model = (M1ReportModel)GetReportModel();
            var report = _reportFactory.GetReport(model);
            PrintHelper.ShowPrintPreview(System.Windows.Application.Current.MainWindow, report);
        }

        public override IEnumerable<IResult> ExportPdf()
        {
            // fileName stays empty when the dialog is closed without choosing a file.
            var fileName = String.Empty;
            var success = true;
            Exception exception = null;
            // Errors from the dialog, the report build or the PDF write all end in the failure
            // result instead of escaping the coroutine.
            try
            {
                var saveFileDialog = new SaveFileDialog { Filter = "PDF|*.pdf", FileName = "Report.pdf" };

                if (saveFileDialog.ShowDialog() == true)
                {
                    fileName = saveFileDialog.FileName;

                    var model = (M1ReportModel)GetReportModel();
                    _reportFactory.GetReport(model).ExportToPdf(fileName);
                }
            }
            catch (Exception ex)
            {
                exception = ex;
                success = false;
            }

            if (!success)
            {
                return FileExportFailed(exception);
            }

            return OpenExportedFile(fileName);
        }

        public override void Back()
        {
            _backAction.Invoke(_messenger, _service);
        }

        protected override IIncidentReportModel InitializeReportModel()
        {
            // Missing dates become DateTime.MinValue through default(DateTime). ShortCheckResult
            // and CpsMode are stored as the localized texts of the current selection.
            var model = new M1ReportModel
            {
                SerialNumber = SerialNumber,
                LogDownloadDate = Origin ?? default(DateTime),
                IncidentStartDate = StartDate ?? default(DateTime),
                IncidentEndDate = EndDate ?? default(DateTime),
                ShortCheckResult = ShortCheckResult,
                TagUser = TagUser,
                TagTeam = TagTeam,
                CpsMode = CpsMode ? Properties.Resources.IncidentLog_CpsMode_Enabled : Properties.Resources.IncidentLog_CpsMode_Disabled
            };

            return model;
        }

        protected override void OnViewLoaded(object view)
        {
            base.OnViewLoaded(view);

            try
            {
                // Logs are read in the order of LogIds. The first one that fails shows an error
                // and returns at once, so Items, SelectedIndex and the full refresh below are all
                // skipped.
                foreach (var logId in LogIds)
                {
                    var log = new M1Log();
                    if (!log.ReadLog(logId))
                    {
                        Coroutine.BeginExecute(
                                               new MessengerErrorRoutine(Properties.Resources.AlphaScoutLogErrorReadingLog, String.Empty).GetEnumerator());
                        return;
                    }
                    _logs.Add(log);
                }

                // Each log adds only its first data entry, and logs with no data are dropped, so
                // Items can be shorter than LogIds.
                this.Items = _logs
                    .Select(l => l.Data.FirstOrDefault())
                    .Where(l => l != null)
                    .ToList();
            }
            catch (Exception e)
            {
                // An exception shows the error with its message but, unlike a failed read, still
                // falls through to reset the selection.
                Coroutine.BeginExecute(
                                       new MessengerErrorRoutine(Properties.Resources.AlphaScoutLogErrorReadingLog, e.Message).GetEnumerator());
            }

            // Setting index 0 raises ShortCheckResult and CpsMode through the override. The empty
            // property name then tells bindings that every property may have changed.
            SelectedIndex = 0;
            NotifyOfPropertyChange(string.Empty);
        }
    }
}
