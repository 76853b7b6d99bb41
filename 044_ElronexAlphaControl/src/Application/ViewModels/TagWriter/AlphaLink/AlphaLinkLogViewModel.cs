/*
 * Shows one or more downloaded data logs and turns them into an incident report for print preview
 * or PDF export. The constructors store the log ids and subscribe to the messenger. When the view
 * loads, every id is read into one shared AlphaLinkLog, and its data, date, working time and log
 * type are copied into the base-class properties. Print and ExportPdf take the report model from
 * the base class, cast it to AlphaLinkReportModel (the type InitializeReportModel builds) and pass
 * it to the injected report factory.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Caliburn.Micro;

namespace Elronex.AlphaControl.Application.ViewModels.TagWriter.AlphaLink
{
    using Microsoft.Win32;

    using Elronex.AlphaControl.Application.Coroutines;
    using Elronex.AlphaControl.Business_Infrastructure;
    using Elronex.AlphaControl.Domain;
    using Elronex.AlphaControl.Properties;
    using Elronex.AlphaControl.Reports;
    using Elronex.AlphaControl.Reports.Domain;
    using Elronex.AlphaControl.Reports.Models;
    using Elronex.AlphaService.Database.Models;

    using DevExpress.Xpf.Printing;

    using Elronex.AccessManagement.Enums;
    using Elronex.Library.Extensions;

    using Application = System.Windows.Application;

    /// <summary>
    /// The NonShared policy makes MEF create a separate instance for every import, so importers
    /// never share log ids or the messenger subscription.
    /// </summary>
    [PartCreationPolicy(CreationPolicy.NonShared)]
    [Export(typeof(IAlphaLinkSubViewModel))]
    public class AlphaLinkLogViewModel : LogViewModelBase
    {
        /// <summary>
        /// Single-log variant: the one id goes into LogIds, which OnViewLoaded walks later.
        /// </summary>
        [ImportingConstructor]
        public AlphaLinkLogViewModel(
            IEventAggregator messenger,
            Guid logID,
            IAppPrincipal principal,
            Action<IEventAggregator, IDisposable> goback,
            IIncidentReportFactory reportFactory)
            : base(reportFactory)
        {
            _messenger = messenger;
            this.LogIds.Add(logID);
            _goback = goback;
            _principal = principal;
            _messenger.Subscribe(this);
        }

        /// <summary>
        /// Multi-log variant: all ids are appended in the given order and are read in that order on
        /// load.
        /// </summary>
        [ImportingConstructor]
        public AlphaLinkLogViewModel(
            IEventAggregator messenger,
            IEnumerable<Guid> logIds,
            IAppPrincipal principal,
            Action<IEventAggregator, IDisposable> goback,
            IIncidentReportFactory reportFactory)
            : base(reportFactory)
        {
            _messenger = messenger;
            this.LogIds.AddRange(logIds);
            _goback = goback;
            _principal = principal;
            _messenger.Subscribe(this);
        }
        
        #region Properties

        /// <summary>
        /// Caliburn.Micro uses this as the guard for Print, so printing is enabled only when the
        /// principal holds the Reports access right.
        /// </summary>
        public bool CanPrint
        {
            get
            {
                return _principal.HasAccessRight(AccessRight.Reports);
            }
        }

        /// <summary>
        /// Uses the same access rule as printing, here as the guard for ExportPdf.
        /// </summary>
        public bool CanExportPdf
        {
            get
            {
                return CanPrint;
            }
        }

        public DatalogType DatalogType { get; set; }

        #endregion

        public override void Print()
        {
            AlphaLinkReportModel model = (AlphaLinkReportModel)GetReportModel();
            IIncidentReport report = _reportFactory.GetReport(model);
            PrintHelper.ShowPrintPreview(Application.Current.MainWindow, report); 
        }

        /// <summary>
        /// Any exception from the dialog, the model cast, report creation or export is captured and
        /// routed to FileExportFailed. Otherwise OpenExportedFile runs. If the user cancels,
        /// nothing is exported, success stays true and filename stays empty.
        /// </summary>
        public override IEnumerable<IResult> ExportPdf()
        {
            var filename = string.Empty;
            var success = true;
            Exception ex = null;
            try
            {
                SaveFileDialog sfd = new SaveFileDialog { Filter = "PDF|*.pdf", FileName = "Report.pdf" };
                var dialogResult = sfd.ShowDialog();
                // ShowDialog returns a nullable bool. Only an explicit true continues; false or
                // null counts as a cancel.
                if (dialogResult.HasValue && dialogResult.Value)
                {
                    filename = sfd.FileName;
                    AlphaLinkReportModel model = (AlphaLinkReportModel)GetReportModel();
                    IIncidentReport report = _reportFactory.GetReport(model);
                    report.ExportToPdf(filename);
                }
            }
            catch (Exception sx)
            {
                ex = sx;
                success = false;
            }

            return success ? OpenExportedFile(filename) : FileExportFailed(ex);
        }

        /// <summary>
        /// A null date is mapped to DateTime.MinValue rather than left empty. For example, a null
        /// EndDate reaches the report as MinValue.
        /// </summary>
        protected override IIncidentReportModel InitializeReportModel()
        {
            AlphaLinkReportModel model = new AlphaLinkReportModel
            {
                SerialNumber = SerialNumber,
                LogDownloadDate = Origin ?? DateTime.MinValue,
                IncidentStartDate = StartDate ?? DateTime.MinValue,
                IncidentEndDate = EndDate ?? DateTime.MinValue,
                AlphaScoutUpTime = Working,
                AlphaTagUser = TagUser,
                AlphaTagTeam = TagTeam
            };

            return model;
        }

        #region implementation of IViewLoadedHandler

        /// <summary>
        /// Every id is read into the same AlphaLinkLog instance, so its Data afterwards reflects
        /// all logs read. The first failed read shows an error through a messenger coroutine and
        /// returns at once, leaving Items, Origin, WorkingTime and DatalogType unchanged.
        /// </summary>
        protected override void OnViewLoaded(object view)
        {
            base.OnViewLoaded(view);

            var alphaScout = new AlphaLinkLog();
            foreach (var logID in LogIds)
            {
                if (!alphaScout.ReadLog(logID))
                {
                    Coroutine.BeginExecute(new MessengerErrorRoutine(Resources.AlphaScoutLogErrorReadingLog, string.Empty).GetEnumerator());
                    return;
                }
            }

            this.Items = alphaScout.Data;
            this.Origin = alphaScout.Date;
            this.WorkingTime = alphaScout.WorkingTime;
            this.DatalogType = alphaScout.LogType;
            // DatalogType is a plain auto-property with no change notification, so the view is
            // told explicitly after it is set.
            this.NotifyOfPropertyChange(() => this.DatalogType);

        }

        #endregion
    }
}
