/*
 * Lets the user choose a report of a given type and either previews it for printing or exports it
 * to a file. The constructor fills the list in a background action while the shell overlay is
 * shown. `Print` builds the chosen report in the same way. It creates the report from its type and
 * fills it with data from `ReportDataFactory`, using the selected incident records when the shell
 * is an `IncidentFilteredViewModel`. It then sets the organisation name and raises
 * `BeforeReportAction`. Preview or export is then queued on the UI thread, and export mode offers
 * PDF or RTF and can open the saved file.
 */
using Caliburn.Micro;
using Microsoft.Win32;
using Elronex.Library.Licensing;
using NLog;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Globalization;
using System.Linq;
using System.Threading;
using Elronex.AlphaControl.Application.Coroutines;
using Elronex.AlphaControl.Application.Messages;
using Elronex.AlphaControl.Application.ViewModels.Filtering;
using Elronex.AlphaControl.Properties;
using Elronex.AlphaControl.Reports;
using Elronex.AlphaControl.Reports.Domain;
using Elronex.AlphaControl.Reports.Domain.Enums;
using Elronex.Library;
using Elronex.Library.Extensions;
using System.Windows;

namespace Elronex.AlphaControl.Application.ViewModels.Reporting {
    /// <summary>
    /// Pairs a report type with a display name.
    /// </summary>
    public class ReportProxy {
        public Type Report { get; set; }


        public string Name { get; set; }
    }

    /// <summary>
    /// MEF creates a new instance for each import instead of sharing one.
    /// </summary>
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class SelectReportDialogViewModel : ViewModelBase, IEditChild {
        /// <summary>
        /// Lets subscribers adjust a report after its data and organisation are set, but before it
        /// is shown or exported.
        /// </summary>
        public delegate void BeforeReportActionHandler(object sender, ElronexBaseReport report);
        #region fields

        private readonly BindableCollection<BindableReport> _reportCollection;
        private BindableReport _selectedReport;
        private IEventAggregator _messenger;
        private bool _isExportMode;
        #endregion
        #region constructors

        public string ButtonText { get; set; }
        public event BeforeReportActionHandler BeforeReportAction;
        /// <summary>
        /// `exportMode` fixes both the button text and whether `Print` previews or exports.
        /// </summary>
        public SelectReportDialogViewModel(IEditShell shell, ReportType reportType, bool exportMode = false) {
            EditShell = shell;
            _reportCollection = new BindableCollection<BindableReport>();
            _messenger = IoC.Get<IEventAggregator>();
            _isExportMode = exportMode;

            ButtonText = _isExportMode ? Resources.SelectReportExport : Resources.SelectReportPrint;

            // Both actions reset `CurrentUICulture` first, so resource text follows the caller's
            // UI language whatever thread `Async` runs them on.
            CultureInfo uiCulture = Thread.CurrentThread.CurrentUICulture;

            _messenger.Publish(new ShellOverlayShowMessage(ShellOverlay.Content));
            System.Action loadReports =
                () => {
                    Thread.CurrentThread.CurrentUICulture = uiCulture;
                    

                    var reports = ReportHelper.GetReports(reportType);
                    ReportCollection.AddRange(reports);

                    // The overlay hides only after the list is filled.
                    _messenger.Publish(new ShellOverlayHideMessage(ShellOverlay.Content));
                };
            loadReports.Async();
        }
        #endregion

        #region methods

        public void Cancel() {
            EditShell.Cancel();
        }
        #endregion

        #region event handling

        /// <summary>
        /// Caliburn's convention uses this as the guard for `Print`; the `SelectedReport` setter
        /// keeps it current.
        /// </summary>
        public bool CanPrint {
            get { return SelectedReport != null; }
        }

        /// <summary>
        /// Alternate action name that runs the same path as `Print`.
        /// </summary>
        public void PrintItem() {
            Print();
        }

        public void Print() {
            if (CanPrint) {
                _messenger.Publish(new ShellOverlayShowMessage(ShellOverlay.Content));

                // The selected record ids and culture are taken on the calling thread before the
                // action runs.
                var parentSource = GetParentSource();
                var uiCulture = Thread.CurrentThread.CurrentUICulture;
                System.Action createReport = () => {
                    Thread.CurrentThread.CurrentUICulture = uiCulture;

                    try {
                    // The report type needs a public parameterless constructor.
                    var report = Activator.CreateInstance(SelectedReport.EncapsulatedReportType) as ElronexBaseReport;

                    var reportData = PrepareReportData(report, parentSource);

                    report.SetDataSource(reportData);
                    report.SetOrganisation(GetOrganisationName());
                    OnBeforeReportAction(report);

                    // The preview window and the save dialog are shown on the UI thread.
                    Execute.BeginOnUIThread(() => {
                        if (_isExportMode) {
                            ExportReport(report);
                        }
                        else {
                            ReportHelper.ShowPrintPreview(System.Windows.Application.Current.MainWindow, report);
                        }
                    });
                    }
                    catch (Exception ex) {
                        Logger.Log(LogLevel.Error, ex.Message, ex);
                        Coroutine.BeginExecute(new MessengerErrorRoutine(ex.Message).GetEnumerator());
                    }

                    _messenger.Publish(new ShellOverlayHideMessage(ShellOverlay.Content));
                };
                createReport.Async();
            }
        }

        private string GetOrganisationName() {
            var license = ServiceLocator.Instance.Resolve<IAlphaControlLicense>();
            var name = license.Name;
            // The license name is used unless it is null or empty.
            if (string.IsNullOrEmpty(name)) {
                name = "Example Company";
            }
            return name;
        }

        /// <summary>
        /// Raised inside the build action, after data and organisation are set and before the UI
        /// step.
        /// </summary>
        protected void OnBeforeReportAction(ElronexBaseReport report) {
            if (BeforeReportAction != null) {
                 BeforeReportAction(this, report);
            }
            
        }

        private void ExportReport(ElronexBaseReport report) {
            // The filter order matters: `FilterIndex` is 1-based, so subtracting one gives 0 for
            // PDF and 1 for RTF. These must match `ExportReportFileFormat`.
            var saveFileDialog = new SaveFileDialog { FileName = report.GetReportName(), DefaultExt = ".pdf", Filter = "PDF|*.pdf|Rich-Text-Format|*.rtf" };
            var result = saveFileDialog.ShowDialog();
            // `ShowDialog` returns a nullable bool; only an explicit OK continues.
            if (result.Value) {
                string pathToFile = null;
                int filterIndex = saveFileDialog.FilterIndex - 1;

                try {
                    using (var stream = saveFileDialog.OpenFile()) {
                        ReportHelper.ExportReport(report, (ReportHelper.ExportReportFileFormat) filterIndex, stream);

                        stream.Flush();
                        stream.Close();
                        // The path is recorded only after the export wrote without error.
                        pathToFile = saveFileDialog.FileName;
                    }

                    var confirmation = new MessengerConfirmationRoutine(Elronex.AlphaControl.Properties.Resources.SelectReportExportDialogHeader,
                                                                        Elronex.AlphaControl.Properties.Resources.
                                                                            SelectReportExportDialogText);
                    // If the user accepts, the saved file is opened through the shell with its
                    // associated application.
                    Coroutine.BeginExecute(confirmation.GetEnumerator(), null, (sender, args) => {
                                                                                   if (args.WasCancelled == false) {
                                                                                       System.Diagnostics.Process.Start(pathToFile);
                                                                                   }
                                                                               });
                }
                catch (Exception ex) {
                    Logger.Log(LogLevel.Error, ex.Message, ex);
                    var error = new MessengerErrorRoutine(Elronex.AlphaControl.Properties.Resources.SelectReportExportErrorHeader,
                                                          ex.Message);
                    Coroutine.BeginExecute(error.GetEnumerator());
                }
            }
        }

        private IEnumerable<Guid> GetParentSource() {
            // Other shells supply no record ids, and the factory receives an empty sequence.
            if (EditShell is IncidentFilteredViewModel) {
                return ((IncidentFilteredViewModel)EditShell).GetSelectedRecords();
            }
            return Enumerable.Empty<Guid>();
        }

        /// <summary>
        /// The factory decides which data the report gets, from the service locator and the report
        /// instance.
        /// </summary>
        private IEnumerable<object> PrepareReportData(ElronexBaseReport report, IEnumerable<Guid> parentSource) {
            var factory = new ReportDataFactory(ServiceLocator.Instance, report);
            return factory.GetData(parentSource);
        }

        #endregion

        #region properties

        public IEditShell EditShell { get; set; }

        public BindableCollection<BindableReport> ReportCollection {
            get { return _reportCollection; }
        }

        /// <summary>
        /// Each change also notifies `CanPrint`, so the Print button enables as soon as a report is
        /// selected.
        /// </summary>
        public BindableReport SelectedReport {
            get { return _selectedReport; }
            set {
                _selectedReport = value;
                NotifyOfPropertyChange(() => SelectedReport);
                NotifyOfPropertyChange(() => CanPrint);
            }
        }
        #endregion
    }
}
