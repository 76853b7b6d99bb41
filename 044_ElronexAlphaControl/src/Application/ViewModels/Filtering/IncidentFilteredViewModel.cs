/*
 * Backs an incident list screen built on the generic filtering base: it registers text, time-range
 * and alarm filters, maps database Incident rows to IncidentModel view objects and decides when
 * printing, deleting, replay and import/export are enabled. Selecting a record either loads it
 * into a telemetry detail view or, in replay mode, lets StartReplay publish a replay message.
 * Export loads each chosen incident with its logs and history, then writes a marker byte, a
 * version number, a computer id and the binary-serialized incident. Import reads that layout back
 * through a type-restricting binder and inserts only incidents whose ID is not yet stored. Export,
 * import and delete run through Invoke.Async between an overlay show and hide message.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Data.Entity;
using System.IO;
using System.Linq.Expressions;
using Microsoft.Win32;

using Caliburn.Micro;
using Elronex.AccessManagement.Enums;
using Elronex.AlphaControl.Application.Coroutines;
using Elronex.AlphaControl.Application.Messages;
using Elronex.AlphaControl.Application.ViewModels.FirmwareDownload;
using Elronex.AlphaControl.Application.ViewModels.Reporting;
using Elronex.AlphaControl.Application.ViewModels.Telemetry;
using Elronex.AlphaControl.Application.ViewModels.Filtering.FilterProvider;
using Elronex.AlphaControl.Domain;
using Elronex.AlphaControl.Domain.Mapper;
using Elronex.AlphaControl.Domain.Models;
using Elronex.AlphaControl.Foundation.Extensions;
using Elronex.AlphaControl.Reports.Domain.Enums;
using Elronex.AlphaService.Database;
using Elronex.Library;
using Elronex.Library.Extensions;
using NLog;
using Elronex.AlphaControl.Properties;
using System.Linq;
using Computer = Elronex.Library.Computer;
using System.Windows.Forms;

namespace Elronex.AlphaControl.Application.ViewModels.Filtering
{
    /// <summary>
    /// NonShared creation gives every import of this view model its own instance, so each holds its
    /// own filters, selection and settings.
    /// </summary>
    [Export(typeof(IncidentFilteredViewModel))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class IncidentFilteredViewModel : FilteringViewModelBase<Incident, IncidentModel>
    {
        #region Fields

        /// <summary>
        /// Injected settings whose IsReplayMode flag switches the screen between browsing incidents
        /// and choosing one to replay.
        /// </summary>
        private readonly FilteredIncidentSettings _settings;
        /// <summary>
        /// Resolved from the IoC container in the constructor and read by CanImExport and
        /// CheckCanDelete for the current user's rights.
        /// </summary>
        private readonly IAppPrincipal _principal;

        #endregion

        #region Construction

        public IncidentFilteredViewModel(FilteredIncidentSettings settings)
        {
            _settings = settings;

            // The three filter providers are registered here, before any filter runs, so the base
            // class can apply them when it builds the filtered list.
            AddFilterProvider(new TextSearchFilterViewModel());
            AddFilterProvider(new TimeRangeFilterViewModel());
            AddFilterProvider(new IcmAlarmFilterViewModel());

            _principal = IoC.Get<IAppPrincipal>();
        }


        #endregion

        #region Filtered IncidentViewModel Properties

        /// <summary>
        /// Replay can start only in replay mode and only while a record is active.
        /// </summary>
        public bool IsCanStartReplay
        {
            get { return Settings.IsReplayMode && ActiveRecord != null; }
        }

        public bool ActivateAll { get; set; }

        /// <summary>
        /// Import and export are offered to administrators only, and never in replay mode.
        /// </summary>
        public bool CanImExport { get { return _principal.IsAdministrator && !Settings.IsReplayMode; } }

        #endregion

        #region Filtered IncidentViewModel Methods

        /// <summary>
        /// CanPrint depends on CountSelectedRecords, so a change of the selection count also raises
        /// CanPrint to make bound print buttons re-query it.
        /// </summary>
        public override void NotifyOfPropertyChange(string propertyName)
        {
            if (NameOf<IncidentFilteredViewModel>.Property(model => model.CountSelectedRecords) == propertyName)
            {
                NotifyOfPropertyChange(() => CanPrint);
            }

            base.NotifyOfPropertyChange(propertyName);
        }

        /// <summary>
        /// Printing needs at least one selected record in addition to whatever the base class
        /// demands.
        /// </summary>
        protected override bool CheckCanPrint()
        {
            return (CountSelectedRecords > 0 && base.CheckCanPrint());
        }

        /// <summary>
        /// IsCanStartReplay is raised first because it depends on ActiveRecord. Outside replay mode
        /// a fresh telemetry view is built for the new record and filled from DataCollection, the
        /// loaded database rows, matched by ID. If no row matches, the view stays empty; a null
        /// record in browsing mode leaves EditViewModel unchanged.
        /// </summary>
        public override void OnActiveRecordChanged(IncidentModel newActiveRecord)
        {
            NotifyOfPropertyChange(() => IsCanStartReplay);

            if (!Settings.IsReplayMode && newActiveRecord != null)
            {
                EditViewModel = new TelemetryIncidentDataViewModel(ServiceLocator.Instance, this, null);

                var incident = DataCollection.FirstOrDefault(r => r.ID == newActiveRecord.ID);

                if (incident != null)
                {
                    ((TelemetryIncidentDataViewModel)EditViewModel).LoadIncidentData(incident);
                    ((TelemetryIncidentDataViewModel)EditViewModel).IsInfoOverlayVisible = false;
                }
            }

            base.OnActiveRecordChanged(newActiveRecord);
        }

        /// <summary>
        /// Both print and export open the same report selection dialog for an incident report; the
        /// third argument set to true marks the export case.
        /// </summary>
        public void PrintSelectedRecords()
        {
            EditViewModel = new SelectReportDialogViewModel(this, ReportType.IncidentReport);
        }

        public void ExportSelectedRecords()
        {
            EditViewModel = new SelectReportDialogViewModel(this, ReportType.IncidentReport, true);
        }

        /// <summary>
        /// Looks up the database row of the active record by ID and publishes a telemetry message
        /// with a replay model built from it. Nothing happens when the guard fails or the row is
        /// missing.
        /// </summary>
        public void StartReplay()
        {
            if (IsCanStartReplay)
            {
                var incident = DataCollection.FirstOrDefault(r => r.ID == ActiveRecord.ID);

                if (incident != null)
                {
                    var replay = new ReplayModel(new Incident(incident));
                    _messenger.Publish(new ShowTelemetryMessage(replay));
                }
            }
        }

        /// <summary>
        /// The selected IDs are copied into a list once, so the count check, the folder path and
        /// the background loop all see the same selection. With more than one incident the user
        /// picks a folder and one file per incident is written there; otherwise a save dialog is
        /// shown for the first selected ID.
        /// </summary>
        public void ExportIncident()
        {
            var incidents = GetSelectedRecords().ToList();

            if (incidents.Count() > 1)
            {
                var dlg = new FolderBrowserDialog
                {
                    Description = Resources.FilterExportTitle,
                    SelectedPath = Computer.PublicElronexFolder("alphaControl", @"Incidents", false)
                };

                DialogResult result = dlg.ShowDialog();

                if (result == DialogResult.OK)
                {
                    _messenger.Publish(new ShellOverlayShowMessage(ShellOverlay.Content));

                    // Runs the writes off the calling thread; the overlay shown just before stays
                    // up until the last statement of this block hides it.
                    Invoke.Async(() =>
                    {
                        bool exportResult = true;

                        using (var repository = new DatabaseRepository<Incident>())
                        {
                            // Each file is named from the incident start time in the pattern
                            // yyyyMMdd-HHmmss plus ".incident", 24 characters in total. IDs with
                            // no stored row are skipped, and the loop stops at the first failed
                            // write so no success message follows.
                            foreach (var incidentID in incidents)
                            {
                                var incident = repository.Query().FirstOrDefault(x => x.ID.Equals(incidentID));
                                if (incident != null)
                                {
                                    var filename = incident.StartedAt.ToString("yyyyMMdd-HHmmss") + ".incident";
                                    if (!ExportSingleIncident(incidentID, Path.Combine(dlg.SelectedPath, filename)))
                                    {
                                        exportResult = false;
                                        break;
                                    }
                                }
                            }
                        }

                        if (exportResult)
                        {
                            // The success message reports incidents.Count, the number of selected
                            // IDs.
                            Coroutine.BeginExecute(new MessengerInfoRoutine(string.Format(Resources.FilterIncidentsExported, incidents.Count)).GetEnumerator());
                        }
                        _messenger.Publish(new ShellOverlayHideMessage(ShellOverlay.Content));
                    });

                }
            }
            else
            {
                using (var repository = new DatabaseRepository<Incident>())
                {
                    // This branch reads the first element of the list, so it expects at least one
                    // selected ID.
                    var incidentID = incidents[0];

                    var incident = repository.Query().FirstOrDefault(x => x.ID.Equals(incidentID));

                    if (incident != null)
                    {
                        var filename = incident.StartedAt.ToString("yyyyMMdd-HHmmss") + ".incident";

                        var dlg = new Microsoft.Win32.SaveFileDialog
                        {
                            Filter = Resources.FilterImExportMask,
                            FileName = filename,
                            AddExtension = true,
                            DefaultExt = ".incident",
                            OverwritePrompt = true,
                            Title = Resources.FilterExportTitle,
                            InitialDirectory = Computer.PublicElronexFolder("alphaControl", @"Incidents", false)
                        };

                        // The WPF dialog returns a nullable bool; only an explicit true proceeds
                        // to export.
                        var result = dlg.ShowDialog();

                        if (result.HasValue && result.Value)
                        {
                            _messenger.Publish(new ShellOverlayShowMessage(ShellOverlay.Content));

                            Invoke.Async(() =>
                            {
                                if (ExportSingleIncident(incidentID, dlg.FileName))
                                {
                                    Coroutine.BeginExecute(new MessengerInfoRoutine(Resources.FilterIncidentExported).GetEnumerator());
                                }
                                _messenger.Publish(new ShellOverlayHideMessage(ShellOverlay.Content));
                            });
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Multiselect lets several files be imported in one pass. Each file is imported on its
        /// own, so one failing file does not stop the rest. The count shows successes only: with
        /// three files of which one is already stored, the message reports 2. ExecuteFilter then
        /// reloads the list so new incidents appear.
        /// </summary>
        public void ImportIncident()
        {
            var dlg = new Microsoft.Win32.OpenFileDialog
            {
                Filter = Resources.FilterImExportMask,
                Title = Resources.FilterImportTitle,
                DefaultExt = ".incident",
                Multiselect = true,
                InitialDirectory = Computer.PublicElronexFolder("alphaControl", @"Incidents", false)
            };

            var result = dlg.ShowDialog();

            if (result.HasValue && result.Value)
            {
                _messenger.Publish(new ShellOverlayShowMessage(ShellOverlay.Content));

                Invoke.Async(() =>
                {
                    int importCount = 0;
                    foreach (var filename in dlg.FileNames)
                    {
                        if (ImportSingleIncident(filename))
                        {
                            importCount++;
                        }
                    }

                    ExecuteFilter();

                    Coroutine.BeginExecute(new MessengerInfoRoutine(string.Format(Resources.FilterIncidentImported, importCount)).GetEnumerator());
                    _messenger.Publish(new ShellOverlayHideMessage(ShellOverlay.Content));
                });
            }
        }

        /// <summary>
        /// After the base handling, a completed culture change raises Settings so bindings that
        /// read it are evaluated again.
        /// </summary>
        public override void Handle(CultureChangeMessage message)
        {
            base.Handle(message);

            if (message.Change == CultureChangeMessage.ChangeType.Changed)
            {
                NotifyOfPropertyChange(() => Settings);
            }
        }

        public FilteredIncidentSettings Settings
        {
            get { return _settings; }
        }

        public FilteredIncidentSettings Type { get; set; }

        #endregion

        #region Actions Methods

        /// <summary>
        /// A Caliburn coroutine: the confirmation routine is yielded first and deletion only runs
        /// once the coroutine resumes after it. The prompt names the count when more than one
        /// record is selected.
        /// </summary>
        public IEnumerable<IResult> DeleteSelectedRecords()
        {
            if (CanDelete)
            {
                if (CountSelectedRecords > 1)
                {
                    yield return new MessengerConfirmationRoutine(Resources.FilterDeleteIncidents, string.Format(Resources.FilterDeleteAreYouSure2, CountSelectedRecords));
                }
                else
                {
                    yield return new MessengerConfirmationRoutine(Resources.FilterDeleteIncident, Resources.FilterDeleteAreYouSure1);
                }

                _messenger.Publish(new ShellOverlayShowMessage(ShellOverlay.Content));

                Invoke.Async(() =>
                {
                    using (var repository = new RepositoryIncident(true, true, true))
                    {
                        // Deletes the rows whose list entries are checked, by the proxy ID, then
                        // reruns the filter so deleted rows leave the view.
                        foreach (var fvm in FilteredDataCollection.Where(x => x.IsChecked).ToList())
                        {
                            repository.Delete(fvm.Proxy.ID);
                        }
                    }

                    ExecuteFilter();
                    _messenger.Publish(new ShellOverlayHideMessage(ShellOverlay.Content));
                });
            }
        }

        #endregion

        #region FilteringViewModelBase<Incident> Methods

        /// <summary>
        /// Returns a new, empty Incident regardless of the view object passed in.
        /// </summary>
        protected override Incident ConvertToDatabaseObject(IncidentModel viewObject)
        {
            return new Incident();
        }

        protected override IncidentModel ConvertToViewObject(Incident databaseObject)
        {
            return IncidentMapper.ToViewObject(databaseObject);
        }

        /// <summary>
        /// Deletion needs at least one selected record and either an identity whose Id equals the
        /// fixed GUID below or the IncidentAdministration access right.
        /// </summary>
        protected override bool CheckCanDelete()
        {
            var serviceGuid = new Guid("00000000-0000-0000-0000-000000000001");

            return (CountSelectedRecords > 0 && (_principal.AppIdentity.Id.Equals(serviceGuid) || _principal.HasAccessRight(AccessRight.IncidentAdministration)));
        }

        protected override IncidentModel CreateEmptyViewObject()
        {
            return new IncidentModel();
        }

        /// <summary>
        /// Orders by start time; the base class applies it in descending order per the method's
        /// contract.
        /// </summary>
        protected override Func<Incident, object> GetDescendingOrderBy()
        {
            return incident => incident.StartedAt;
        }

        /// <summary>
        /// IncidentData is the only navigation path named here for the base class to include when
        /// it loads incidents.
        /// </summary>
        protected override IEnumerable<Expression<Func<Incident, object>>> GetNavigationProperties()
        {
            yield return incident => incident.IncidentData;
        }

        #endregion

        #region Helpers

        /// <summary>
        /// Returns false only when writing the file fails; a missing incident writes nothing and
        /// still returns true.
        /// </summary>
        private bool ExportSingleIncident(Guid incidentID, string filename)
        {
            using (var repo = new RepositoryIncident(true, true, true))
            {
                // With proxy creation off the context returns the plain entity classes, whose
                // types come from the Incident assembly that IncidentFileBinder accepts on import.
                // CommandTimeout is in seconds, so each query here may run up to two minutes.
                repo.DatabaseContext.Configuration.ProxyCreationEnabled = false;
                repo.DatabaseContext.Database.CommandTimeout = 120;

                // Each related path is then loaded by its own query on the same context and copied
                // onto this instance. Teams is assigned twice and AlphaScouts three times, each
                // time from the query whose include is listed under it.
                var incident = repo.Query().Where(x => x.ID.Equals(incidentID)).Include(x => x.IncidentData).FirstOrDefault();

                if (incident != null)
                {
                    // Get protbufs
                    var withProtoBufs = repo.Query().Where(x => x.ID.Equals(incidentID)).Include(x => x.IncidentProtoBufs).FirstOrDefault();
                    if (withProtoBufs != null)
                    {
                        incident.IncidentProtoBufs = withProtoBufs.IncidentProtoBufs;
                    }

                    // Get alpha base logs
                    var withAlphaBaseLogs = repo.Query().Where(x => x.ID.Equals(incidentID)).Include(x => x.AlphaBases.Select(y => y.AlphaBaseLogs)).FirstOrDefault();
                    if (withAlphaBaseLogs != null)
                    {
                        incident.AlphaBases = withAlphaBaseLogs.AlphaBases;
                    }

                    // Get alpha scout logs
                    var withAlphaScoutLogs = repo.Query().Where(x => x.ID.Equals(incidentID)).Include(x => x.AlphaScouts.Select(y => y.AlphaScoutLogs)).FirstOrDefault();
                    if (withAlphaScoutLogs != null)
                    {
                        incident.AlphaScouts = withAlphaScoutLogs.AlphaScouts;
                    }

                    // Get altair logs
                    var withAltairLogs = repo.Query().Where(x => x.ID.Equals(incidentID)).Include(x => x.Altairs.Select(y => y.AltairLogs)).FirstOrDefault();
                    if (withAltairLogs != null)
                    {
                        incident.Altairs = withAltairLogs.Altairs;
                    }

                    // Get sector logs
                    var withSectorLogs = repo.Query().Where(x => x.ID.Equals(incidentID)).Include(x => x.Sectors.Select(y => y.SectorLogs)).FirstOrDefault();
                    if (withSectorLogs != null)
                    {
                        incident.Sectors = withSectorLogs.Sectors;
                    }

                    // Get team logs
                    var withTeamLogs = repo.Query().Where(x => x.ID.Equals(incidentID)).Include(x => x.Teams.Select(y => y.TeamLogs)).FirstOrDefault();
                    if (withTeamLogs != null)
                    {
                        incident.Teams = withTeamLogs.Teams;
                    }

                    // Get Team/Sector history
                    var withTeamSectors = repo.Query().Where(x => x.ID.Equals(incidentID)).Include(x => x.Teams.Select(y => y.TeamSectors)).FirstOrDefault();
                    if (withTeamSectors != null)
                    {
                        incident.Teams = withTeamSectors.Teams;
                    }

                    // Get Sector History
                    var withSectorLinks = repo.Query().Where(x => x.ID.Equals(incidentID)).Include(x => x.AlphaScouts.Select(y => y.SectorLinks)).FirstOrDefault();
                    if (withSectorLinks != null)
                    {
                        incident.AlphaScouts = withSectorLinks.AlphaScouts;
                    }

                    // Get Team History
                    var withTeamLinks = repo.Query().Where(x => x.ID.Equals(incidentID)).Include(x => x.AlphaScouts.Select(y => y.TeamLinks)).FirstOrDefault();
                    if (withTeamLinks != null)
                    {
                        incident.AlphaScouts = withTeamLinks.AlphaScouts;
                    }

                    try
                    {
                        using (var stream = File.Open(filename, FileMode.Create))
                        {
                            var binFormatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter
                            {
                                AssemblyFormat = System.Runtime.Serialization.Formatters.FormatterAssemblyStyle.Simple
                            };

                            // File layout, in order: one marker byte, the format version 1 as a
                            // serialized int, this computer's unique id, then the incident graph.
                            // ImportSingleIncident reads these fields back in exactly this order.
                            stream.WriteByte(0x56);
                            binFormatter.Serialize(stream, 1);
                            binFormatter.Serialize(stream, Computer.UniqueIdOfComputer());
                            binFormatter.Serialize(stream, incident);

                            stream.Close();
                        }
                    }
                    catch (Exception ex)
                    {
                        Logger.Error("Import incident failed: {0}", ex.Message);
                        Coroutine.BeginExecute(new MessengerErrorRoutine(string.Format(Resources.FilterIncidentExportError, ex.Message)).GetEnumerator());
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Returns true only when an incident was inserted. Every failure path shows an error
        /// message itself before returning false, so callers only count results.
        /// </summary>
        private bool ImportSingleIncident(string filename)
        {
            try
            {
            using (var stream = File.Open(filename, FileMode.Open))
            {
                // Every type the formatter meets in the stream is resolved through
                // IncidentFileBinder, so a type outside its allowed set raises an exception that
                // the catch blocks below report.
                var binFormatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter
                {
                    AssemblyFormat = System.Runtime.Serialization.Formatters.FormatterAssemblyStyle.Simple,
                    Binder = new IncidentFileBinder()
                };

                // A wrong marker byte or a version other than 1 falls through to the invalid-file
                // message at the end of the method.
                if ((ushort)stream.ReadByte() == 0x56)
                {
                    var fileVersion = (int)binFormatter.Deserialize(stream);

                    if (fileVersion == 1)
                    {
                        // Skip database id
                        var databaseId = (Guid)binFormatter.Deserialize(stream);

                        Incident incident;
                        try
                        {
                            incident = binFormatter.Deserialize(stream) as Incident;
                            if (incident == null)
                            {
                                Coroutine.BeginExecute(new MessengerErrorRoutine(string.Format(Resources.FilterIncidentImportError, string.Empty)).GetEnumerator());
                                return false;
                            }

                            using (var repo = new DatabaseRepository<Incident>())
                            {
                                // An incident whose ID already exists is rejected rather than
                                // overwritten, so importing the same file twice stores it once.
                                if (repo.Query().Any(x => x.ID.Equals(incident.ID)))
                                {
                                    Coroutine.BeginExecute(new MessengerErrorRoutine(Resources.FilterIncidentExists).GetEnumerator());
                                    return false;
                                }

                                repo.Insert(incident);
                                // SaveChanges returns the number of rows written, which covers the
                                // incident and any related rows in its graph.
                                var affectedRows = repo.SaveChanges();
                                Logger.Debug("{0} objects imported in database", affectedRows);
                                return true;
                            }
                        }
                        catch (Exception ex)
                        {
                            Logger.Error("Import incident failed: {0}", ex.Message);
                            Coroutine.BeginExecute(new MessengerErrorRoutine(string.Format(Resources.FilterIncidentImportError, ex.Message)).GetEnumerator());
                            return false;
                        }
                    }
                }
            }
            }
            catch (Exception ex)
            {
                Logger.Error("Import incident failed: {0}", ex.Message);
                Coroutine.BeginExecute(new MessengerErrorRoutine(string.Format(Resources.FilterIncidentImportError, ex.Message)).GetEnumerator());
                return false;
            }

            Coroutine.BeginExecute(new MessengerErrorRoutine(Resources.FilterIncidentInvalidFile).GetEnumerator());
            return false;
        }

        /// <summary>
        /// Resolves only the types an exported incident file holds: the database entities, the lists and
        /// nullables of them and the plain values they keep; any other type ends the import.
        /// </summary>
        private class IncidentFileBinder : System.Runtime.Serialization.SerializationBinder
        {
            /// <summary>
            /// Type.GetType is called with throwOnError true, so an unknown type name throws
            /// instead of returning null, and a known but disallowed type throws
            /// SerializationException.
            /// </summary>
            public override System.Type BindToType(string assemblyName, string typeName)
            {
                var type = System.Type.GetType(string.Format("{0}, {1}", typeName, assemblyName), true);
                if (!IsIncidentFileType(type))
                {
                    throw new System.Runtime.Serialization.SerializationException(string.Format("Type {0} is not part of an incident file.", typeName));
                }
                return type;
            }

            /// <summary>
            /// Recursive check: List&lt;int?&gt; passes because List's argument Nullable&lt;int&gt;
            /// passes through its primitive argument int, while Dictionary&lt;string,int&gt; fails
            /// because Dictionary is neither List nor Nullable.
            /// </summary>
            private static bool IsIncidentFileType(System.Type type)
            {
                return type.Assembly == typeof(Incident).Assembly || type.IsPrimitive || type == typeof(string) || type == typeof(Guid) || type == typeof(DateTime) || type == typeof(decimal)
                    || (type.IsGenericType && (type.GetGenericTypeDefinition() == typeof(List<>) || type.GetGenericTypeDefinition() == typeof(Nullable<>)) && type.GetGenericArguments().All(IsIncidentFileType));
            }
        }

        #endregion
    }
}
