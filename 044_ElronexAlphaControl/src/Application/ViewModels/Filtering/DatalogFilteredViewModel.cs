/*
 * Lists stored datalog records through the filtering base class and acts on the records the user
 * has checked. It can open them in a viewer for their device family, export them to a protobuf
 * file, or delete them, and it can import logs from files into the database. The constructor
 * installs four filter providers, and the first one is fixed to the device family chosen in the
 * settings. Export and import both go through SavedLogs, with GetLogType and ConvertDatalogType
 * mapping log types in each direction and per-type parsers turning raw bytes into DatalogViewModel
 * entries. Import runs on a background call, skips logs whose serial number and start time are
 * already stored, inserts the rest and then re-runs the filter. Long work is bracketed by overlay
 * show and hide messages sent through the messenger.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Caliburn.Micro;
using Elronex.AlphaControl.Application.Coroutines;
using Elronex.AlphaControl.Application.Messages;
using Elronex.AlphaControl.Application.Model_Infrastructure;
using Elronex.AlphaControl.Application.Stages;
using Elronex.AlphaControl.Application.ViewModels.Filtering.FilterProvider;
using Elronex.AlphaControl.Application.ViewModels.TagWriter;
using Elronex.AlphaControl.Application.ViewModels.TagWriter.AlphaLink;
using Elronex.AlphaControl.Application.ViewModels.TagWriter.M1;
using Elronex.AlphaControl.Application.ViewModels.TagWriter.Sls;
using Elronex.AlphaControl.Business_Infrastructure;
using Elronex.AlphaControl.Domain;
using Elronex.AlphaControl.Domain.AlphaService.RemoteDeviceServices;
using Elronex.AlphaControl.Domain.Mapper;
using Elronex.AlphaControl.Domain.Models;
using Elronex.AlphaControl.Foundation.Extensions;
using Elronex.AlphaControl.Properties;
using Elronex.AlphaControl.Reports.Domain;
using Elronex.AlphaService.Database;
using Elronex.AlphaService.Database.Models;
using Elronex.Library;
using Elronex.Library.Extensions;
using ProtoBuf;

namespace Elronex.AlphaControl.Application.ViewModels.Filtering
{
    [Export(typeof(DatalogFilteredViewModel))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class DatalogFilteredViewModel : FilteringViewModelBase<DatalogRecord, DatalogModel>
    {
        /// <summary>
        /// Fixed for the life of the view model and used both to choose the type filter and as the
        /// bindable Settings value.
        /// </summary>
        private readonly FilteredDatalogSettings _settings;
        private readonly IAppPrincipal _principal;
        /// <summary>
        /// Callback that NavigateBack invokes with this view model's messenger, so the caller
        /// decides where "back" leads.
        /// </summary>
        private readonly Action<IEventAggregator> _goBack;

        public DatalogFilteredViewModel(FilteredDatalogSettings settings, Action<IEventAggregator> goBack)
        {
            _settings = settings;
            // Exactly one device-family flag is set, checked in priority order AlphaScout,
            // SingleLineScout, M1, with G1 as the fallback when none of the settings flags is
            // true.
            DatalogTypeFilterViewModel filterViewModel;
            if (settings.IsAlphaScout)
            {
                filterViewModel = new DatalogTypeFilterViewModel
                {
                    AlphaScout = true
                };
            }
            else if (settings.IsSingleLineScout)
            {
                filterViewModel = new DatalogTypeFilterViewModel
                {
                    SingleLineScout = true
                };
            }
            else if (settings.IsM1)
            {
                filterViewModel = new DatalogTypeFilterViewModel
                {
                    M1 = true
                };
            }
            else
            {
                filterViewModel = new DatalogTypeFilterViewModel
                {
                    G1 = true
                };
            }
            AddFilterProvider(filterViewModel);
            AddFilterProvider(new DatalogTimeRangeFilterViewModel());
            AddFilterProvider(new DatalogKeywordFilterViewModel());
            AddFilterProvider(new DatalogAlarmFilterViewModel());
            // The principal is resolved once here and later decides whether import/export and
            // delete are allowed.
            _principal = ServiceLocator.Instance.Resolve<IAppPrincipal>();
            _goBack = goBack;
        }

        public bool IsCanShowDatalog => CountSelectedRecords > 0;

        public bool CanImExport => _principal.IsAdministrator;

        public bool CanExportXml => false;

        public FilteredDatalogSettings Settings { get => _settings; }

        public FilteredDatalogSettings Type { get; set; }

        /// <summary>
        /// Recomputed on every read, so each use reflects the current check boxes. The comparison
        /// returns -1 when A was loaded later, so the newest DateLoaded comes first, and equal
        /// dates compare as 0.
        /// </summary>
        protected IEnumerable<DatalogModel> SelectedItems =>
            FilteredDataCollection
            .Where(x => x.IsChecked)
            .Select(x => x.Proxy)
            .Sort((logA, logB) => logA.DateLoaded == logB.DateLoaded ?
                0 : (logA.DateLoaded > logB.DateLoaded ? -1 : 1));

        #region ViewModelBase

        public override void NotifyOfPropertyChange(string propertyName)
        {
            // CanPrint depends on CountSelectedRecords, so a change to the count also raises
            // CanPrint before the base notification for the count itself.
            if (NameOf<DatalogFilteredViewModel>.Property(model => model.CountSelectedRecords) == propertyName)
            {
                NotifyOfPropertyChange(() => CanPrint);
            }

            base.NotifyOfPropertyChange(propertyName);
        }

        /// <summary>
        /// Printing needs at least one checked record as well as whatever the base class requires.
        /// </summary>
        protected override bool CheckCanPrint() => CountSelectedRecords > 0 && base.CheckCanPrint();

        /// <summary>
        /// Raises the properties whose values depend on the current selection so bound buttons
        /// refresh.
        /// </summary>
        protected override void OnSelectedItemsChanged()
        {
            NotifyOfPropertyChange(() => IsCanShowDatalog);
            NotifyOfPropertyChange(() => CanDelete);
            NotifyOfPropertyChange(() => CanExportXml);
        }

        #endregion

        /// <summary>
        /// Toggles a row's check state when the row is clicked, except when the click landed on the
        /// row's own check box.
        /// </summary>
        public void SwapSelection(MouseButtonEventArgs args, FilterProxy proxy)
        {
            var src = args.OriginalSource as DependencyObject;
            if (src != null)
            {
                // Walks up the visual tree from the clicked element until it reaches a
                // ListBoxItem, a CheckBox, or the root, where GetParent yields null.
                while (!(src is ListBoxItem) && !(src is CheckBox) && src != null)
                {
                    src = VisualTreeHelper.GetParent(src);
                }

                if (src is CheckBox)
                {
                    // A click inside a CheckBox leaves IsChecked alone. A click that reached a
                    // ListBoxItem, or ran off the tree to null, falls through and toggles.
                    return;
                }
                else
                {
                    proxy.IsChecked = !proxy.IsChecked;
                }
            }
            else
            {
                // With no DependencyObject as the click source, the row is toggled directly.
                proxy.IsChecked = !proxy.IsChecked;
            }
        }

        public void ExportDatalogXml()
        {
        }

        public void ExportDatalog()
        {
            // Nothing is exported when no record is checked.
            if (CountSelectedRecords <= 0) return;

            var now = DateTime.Now;

            var export = new SavedLogs();

            // The name comes from the local time at minute precision, for example a 14:05 export
            // on 3 March 2024 gives Export_20240303_1405.A2Log.
            var exportFileName = $"Export_{now.ToString("yyyyMMdd_HHmm")}.A2Log";

            foreach (var x in SelectedItems)
            {
                // Records whose type has no SavedLog equivalent, or for which the factory has no
                // parser, are skipped silently.
                var logType = GetLogType(x.LogType);
                var dataLog = DataLogFactory.GetDataLog(x.LogType);
                if (logType != SavedLog.LogType.LogType_Unknown && dataLog != null)
                {
                    // Reads the stored log by database ID, and each parsed entry becomes one
                    // SavedLog holding its raw bytes and its bottle size ID as text, or null when
                    // there is no bottle size.
                    if (dataLog.ReadLog(x.ID))
                    {
                        foreach (var l in dataLog.Data)
                        {
                            export.logs.Add(new SavedLog()
                            {
                                type = logType,
                                logBytes = l.Bytes,
                                bottleSize = l.BottleSize == null ? null : l.BottleSize.ID.ToString()
                            });
                        }
                    }
                }
            }

            // When no entry was collected, an error message is shown instead of a save dialog.
            if (export.logs.Count > 0 && !String.IsNullOrEmpty(exportFileName))
            {
                var execSaveLog = new SaveLogRoutine
                {
                    FileName = exportFileName,
                    Filter = AlphaControl.Properties.Resources.FileExportLogFilesFilter,
                };
                Coroutine.BeginExecute(execSaveLog.GetEnumerator());
                // Result is read straight after BeginExecute, so this relies on the save dialog
                // finishing within that call. A false result aborts without writing.
                if (!execSaveLog.Result) return;

                try
                {
                    // FileMode.Create overwrites an existing file of the same name. Any exception
                    // from opening or serializing is reported as a write error.
                    using (var outFile = new FileStream(execSaveLog.FileName, FileMode.Create, FileAccess.Write))
                    {
                        Serializer.Serialize(outFile, export);
                        outFile.Close();

                        Coroutine.BeginExecute(new MessengerInfoRoutine(AlphaControl.Properties.Resources.FileExportSuccessful)
                            .GetEnumerator());
                    }
                }
                catch (Exception ex)
                {
                    Coroutine.BeginExecute(
                        new MessengerErrorRoutine(AlphaControl.Properties.Resources.AlphaScoutLogErrorWritingLog, ex.Message)
                            .GetEnumerator());
                }
            }
            else
            {
                Coroutine.BeginExecute(
                    new MessengerErrorRoutine(AlphaControl.Properties.Resources.AlphaScoutLogErrorWritingLog, string.Empty)
                    .GetEnumerator());
            }
        }

        /// <summary>
        /// Lets the user pick a file, parses it and inserts the logs that are not yet in the
        /// database.
        /// </summary>
        public void ImportDatalog()
        {
            var exec = new OpenLogRoutine
            {
                Filter = AlphaControl.Properties.Resources.FileImportLogFilesFilter,
            };
            Coroutine.BeginExecute(exec.GetEnumerator());
            // As with export, the dialog result is read immediately after BeginExecute, and a
            // false result does nothing.
            if (exec.Result)
            {
                // The extension is lower-cased so ".A2Log" and ".a2log" both take the protobuf
                // path. Every other extension goes to the per-type parser.
                var fileExt = GetLowerCaseFileExtension(exec.FileName);
                _messenger.Publish(new ShellOverlayShowMessage(ShellOverlay.Busy));
                Invoke.Async(() =>
                {
                    ICollection<DatalogViewModel> logs = null;
                    try
                    {
                        // A parse exception is reported and leaves logs null, which leads only to
                        // hiding the busy overlay and re-running the filter.
                        logs = fileExt == ".a2log" ?
                            ReadA2LogFile(exec.FileName).Cast<DatalogViewModel>().ToList() :
                            ReadFromLogFile(exec.FileName);
                    }
                    catch (Exception ex)
                    {
                        Coroutine.BeginExecute(
                            new MessengerErrorRoutine(Resources.FileImportDatalog, ex.Message)
                            .GetEnumerator());
                    }
                    if (logs != null)
                    {
                        var total = 0;
                        var imported = 0;
                        try
                        {
                            using (var repository = ServiceLocator.Instance.Resolve<IDatabaseRepositoryFactory>().CreateDatabaseRepository<DatalogRecord>())
                            {
                                foreach (var l in logs)
                                {
                                    total += 1;
                                    // The flag is true when no stored record has the same serial
                                    // number and the same start date and time of day. Only such
                                    // logs are candidates for insertion.
                                    var existing = repository.SelectAll().FirstOrDefault(x =>
                                        x.SerialNumber == l.InternalSerialNumber &&
                                        x.StartOfRecord.Date == l.StartDate.Date &&
                                        x.StartOfRecord.TimeOfDay == l.StartDate.TimeOfDay) == null;
                                    if (existing)
                                    {
                                        // A log with no bytes still counts toward total but is not
                                        // inserted, so it affects the message chosen below.
                                        if (l.Bytes != null)
                                        {
                                            imported += 1;
                                            repository.Insert(ConvertLogToDatalogRecord(l));
                                        }

                                    }
                                }
                                // All inserts are saved in one call after the loop.
                                repository.SaveChanges();
                            }

                        }
                        catch (Exception ex)
                        {
                            // On a database error the overlay is hidden here, and the counters
                            // keep whatever they reached, so the messages below can still follow.
                            _messenger.Publish(new ShellOverlayHideMessage(ShellOverlay.Busy));
                            Coroutine.BeginExecute(
                                new MessengerErrorRoutine(Resources.FileImportDatalog, ex.Message)
                                .GetEnumerator());
                        }

                        // An empty file, or a failed parse that returned an empty list, lands
                        // here. It clears every overlay and busy indicator and returns without
                        // re-running the filter.
                        if (total == 0)
                        {
                            Coroutine.BeginExecute(new MessengerErrorRoutine(Resources.EmptyDatalogTitle, Resources.EmptyDatalogMessage).GetEnumerator());
                            _messenger.Publish(new ShellOverlayHideMessage(ShellOverlay.Busy));
                            _messenger.Publish(new ShellOverlayHideMessage(ShellOverlay.Content));
                            _messenger.Publish(new ApplicationSetBusyIndicatorMessage(false));
                            return;
                        }
                        else if (imported < total)
                        {
                            if (imported == 0)
                            {
                                Coroutine.BeginExecute(new MessengerErrorRoutine(Resources.FilteredDatalogImportAllLogExists, null).GetEnumerator());
                            }
                            else
                            {
                                Coroutine.BeginExecute(new MessengerErrorRoutine(Resources.FilteredDatalogImportSomeLogExists, null).GetEnumerator());
                            }

                        }
                        _messenger.Publish(new ShellOverlayHideMessage(ShellOverlay.Busy));
                    }
                    else
                    {
                        _messenger.Publish(new ShellOverlayHideMessage(ShellOverlay.Busy));
                    }
                    // Refreshes the list so newly inserted records appear.
                    ExecuteFilter();
                });

            }

        }

        /// <summary>
        /// Builds a database record from a parsed log, turning null text fields into empty strings.
        /// UserID prefers TagUser, then Name, then empty.
        /// </summary>
        public static DatalogRecord ConvertLogToDatalogRecord(DatalogViewModel logModel)
        {
            var record = new DatalogRecord()
            {
                StartOfRecord = logModel.StartDate,
                EndOfRecord = logModel.EndDate,
                SerialNumber = logModel.InternalSerialNumber,
                LogType = logModel.LogType,
                Datalog = logModel.Bytes,
                UserID = logModel.TagUser ?? logModel.Name ?? String.Empty,
                AssignmentName = logModel.TeamName ?? String.Empty,
                FirstName = logModel.FirstName ?? String.Empty,
                LastName = logModel.LastName ?? String.Empty,
                DepartmentID = logModel.DepartmentId ?? String.Empty,
                StationID = logModel.StationId ?? String.Empty,
                SessionNumber = logModel.SessionNumber ?? String.Empty,
                TaskName = logModel.TaskName ?? String.Empty,
                BottleSizeId = logModel.BottleSize?.ID
            };
            // Each alarm series sets one bit in AlarmState when any of its entries has a value.
            // For example, a log with low-battery and pressure-alarm entries gets 16 | 256 = 272.
            if (logModel.LowBattery.Any(x => x.Value.HasValue)) record.AlarmState |= 16;
            if (logModel.TemperatureAlarm.Any(x => x.Value.HasValue)) record.AlarmState |= 8;
            if (logModel.ManualAlarm.Any(x => x.Value.HasValue)) record.AlarmState |= 32;
            if (logModel.MotionAlarm.Any(x => x.Value.HasValue)) record.AlarmState |= 64;
            if (logModel.PressureAlarm.Any(x => x.Value.HasValue)) record.AlarmState |= 256;
            if (logModel.PressureWarning.Any(x => x.Value.HasValue)) record.AlarmState |= 128;
            if (logModel.Evacuation.Any(x => x.Value.HasValue)) record.AlarmState |= 2;
            if (logModel.EvacConfirm.Any(x => x.Value.HasValue)) record.AlarmState |= 4;
            // RadioLink is the inverse case, setting bit 1 when any of its entries has no value.
            if (logModel.RadioLink.Any(x => x.Value == null)) record.AlarmState |= 1;
            return record;
        }

        public override void NavigateBack()
        {
            // Passes this view model's messenger to the callback supplied at construction.
            _goBack(_messenger);
        }

        /// <summary>
        /// Opens one log viewer for all checked records, chosen by the family they all share. A
        /// mixed selection matches no branch and nothing opens.
        /// </summary>
        public void ShowDatalog()
        {
            // A deferred Select over the selection, passed as the ID list to whichever viewer is
            // created.
            var ids = SelectedItems.Select(x => x.ID);
            // alphaScout and M7 logs share the AlphaLink viewer. On an empty selection All is
            // true, so this branch is taken.
            if (SelectedItems.All(x =>
                x.LogType == DatalogModel.DatalogType.alphaScout ||
                x.LogType == DatalogModel.DatalogType.M7))
            {
                Invoke.Async(() =>
                {
                    var logsViewModel = new AlphaLinkLogViewModel(_messenger, ids,
                        _principal,
                        (msg, device) => msg.Publish(new ShellSetActiveItem(this)),
                        new IncidentReportFactory());
                    _messenger.Publish(new ShellSetActiveItem(logsViewModel));
                });
            }
            else if (SelectedItems.All(x => x.LogType == DatalogModel.DatalogType.G1))
            {
                Invoke.Async(() =>
                {
                    var logsViewModel = new G1LogViewModel(_messenger,
                        ids,
                        _principal,
                        (msg, process) => msg.Publish(new ShellSetActiveItem(this)),
                        new IncidentReportFactory(),
                        null);
                    _messenger.Publish(new ShellSetActiveItem(logsViewModel));
                });
            }
            else if (SelectedItems.All(x => x.LogType == DatalogModel.DatalogType.SingleLineScout))
            {
                Invoke.Async(() =>
                {
                    var logsViewModel = new SlsLogViewModel(_messenger,
                        ids,
                        _principal,
                        (msg, device) => msg.Publish(new ShellSetActiveItem(this)),
                        new IncidentReportFactory(), null);
                    _messenger.Publish(new ShellSetActiveItem(logsViewModel));
                });
            }
            else if (SelectedItems.All(x => x.LogType == DatalogModel.DatalogType.M1))
            {
                Invoke.Async(() =>
                {
                    var logsViewModel = new M1LogViewModel(_messenger,
                        ids,
                        _principal,
                        (msg, process) => msg.Publish(new ShellSetActiveItem(this)),
                        new IncidentReportFactory(),
                        null);
                    _messenger.Publish(new ShellSetActiveItem(logsViewModel));
                });
            }
        }

        /// <summary>
        /// After a culture change the base handling runs first, then Settings is raised again so
        /// bound text is refreshed.
        /// </summary>
        public override void Handle(CultureChangeMessage message)
        {
            base.Handle(message);
            if (message.Change == CultureChangeMessage.ChangeType.Changed)
            {
                NotifyOfPropertyChange(() => Settings);
            }
        }

        /// <summary>
        /// A coroutine, so everything after the confirmation runs only if that routine completes
        /// and Caliburn continues the sequence.
        /// </summary>
        public IEnumerable<IResult> DeleteSelectedRecords()
        {
            // Nothing happens unless deletion is allowed and at least one record is checked.
            if (CanDelete && CountSelectedRecords > 0)
            {
                yield return new MessengerConfirmationRoutine(AlphaControl.Properties.Resources.FilterDeleteDatalog, AlphaControl.Properties.Resources.FilterDeleteAreYouSure3);
                _messenger.Publish(new ShellOverlayShowMessage(ShellOverlay.Content));
                Invoke.Async(() =>
                {
                    // Each checked record is looked up by ID and deleted with its own SaveChanges.
                    // IDs no longer in the database are skipped.
                    using (var repository = new DatabaseRepository<DatalogRecord>(false, false, false))
                    {
                        foreach (var item in SelectedItems)
                        {
                            var optionsRecord = repository.FirstOrDefault(x => x.ID.Equals(item.ID));
                            if (optionsRecord != null)
                            {
                                repository.Delete(optionsRecord);
                                repository.SaveChanges();
                            }
                        }
                    }
                    // The list is refreshed before the content overlay is hidden.
                    ExecuteFilter();
                    _messenger.Publish(new ShellOverlayHideMessage(ShellOverlay.Content));
                });
            }
        }

        protected override DatalogRecord ConvertToDatabaseObject(DatalogModel viewObject)
        {
            return new DatalogRecord();
        }

        protected override DatalogModel ConvertToViewObject(DatalogRecord databaseObject)
        {
            // Database rows become list items through DatalogMapper.
            return DatalogMapper.ToViewObject(databaseObject);
        }

        /// <summary>
        /// Deletion needs at least one checked record and a current identity whose Id equals a
        /// fixed Guid.
        /// </summary>
        protected override bool CheckCanDelete()
        {
            var userId = new Guid("00000000-0000-0000-0000-000000000001");
            return CountSelectedRecords > 0 && _principal.AppIdentity.Id.Equals(userId);
        }

        protected override DatalogModel CreateEmptyViewObject() => new DatalogModel();

        /// <summary>
        /// The list is ordered by StartOfRecord, with the newest first.
        /// </summary>
        protected override System.Func<DatalogRecord, object> GetDescendingOrderBy()
         => datalog => datalog.StartOfRecord;

        /// <summary>
        /// Get the default size of the bottle if not included in the .g1log datalog
        /// </summary>
        /// <returns>returns bottle size or null if unable to obtain</returns>
        private BottleSize GetDefaultBottleSize()
        {
            var exec = new G1DatalogSelectCylinderSizeDialogRoutine();
            // The dialog's Result is taken as soon as BeginExecute returns.
            Coroutine.BeginExecute(exec.GetEnumerator());

            return exec.Result;
        }

        /// <summary>
        /// Picks a parser from the file extension and returns its entries. It returns null for an
        /// unknown extension or a cancelled bottle dialog, and an empty list when parsing fails.
        /// </summary>
        private List<DatalogViewModel> ReadFromLogFile(string fileName)
        {
            IDataLog dataLogger;
            var fileExt = GetLowerCaseFileExtension(fileName);
            BottleSize defaultBottle = null;
            switch (fileExt)
            {
                case ".datalog":
                    dataLogger = new AlphaLinkLog();
                    break;
                // G1 files are asked for a default bottle size only when the global pressure
                // compliance setting is Nfpa. Otherwise the parser gets a null bottle.
                case ".g1log":
                    var settings = ServiceLocator.Instance.Resolve<IGlobalSettingMapper>();
                    if (settings.PressureThresholdCompliance.Equals(PressureThresholdCompliance.Nfpa))
                    {
                        defaultBottle = GetDefaultBottleSize();
                        if (defaultBottle == null)
                        {
                            // On a cancelled bottle dialog the busy overlay is hidden here, and
                            // the caller, seeing null, hides it again.
                            _messenger.Publish(new ShellOverlayHideMessage(ShellOverlay.Busy));
                            return null;
                        }
                    }
                    dataLogger = new G1Log(ServiceLocator.Instance);
                    break;
                case ".slslog":
                    dataLogger = new SlsLog();
                    break;
                case ".m1log":
                    dataLogger = new M1Log();
                    break;
                default:
                    return null;
            }
            if (dataLogger.ReadLog(fileName, defaultBottle))
            {
                return dataLogger.Data;
            }
            else
            {
                return new List<DatalogViewModel>();
            }
        }

        /// <summary>
        /// Returns an empty string when the path has no extension.
        /// </summary>
        private static String GetLowerCaseFileExtension(string fileName)
            => Path.GetExtension(fileName)?.ToLower() ?? String.Empty;

        /// <summary>
        /// Deserializes a protobuf SavedLogs file and re-parses each stored byte block with the
        /// parser for its type.
        /// </summary>
        private static List<DatalogViewModel> ReadA2LogFile(string fileName)
        {
            var logs = new List<DatalogViewModel>();

            SavedLogs logsSaved;

            using (var inFile = new FileStream(fileName, FileMode.Open, FileAccess.Read))
            {
                logsSaved = Serializer.Deserialize<SavedLogs>(inFile);
            }

            if (logsSaved != null)
            {
                IList<BottleSize> bottles;
                // The NFPA bottle sizes are loaded once and matched by ID against each log's
                // stored bottle text.
                using (var bottleRepo = ServiceLocator.Instance.Resolve<IDatabaseRepositoryFactory>().CreateBottleSizeRepository(true, true, true))
                {
                    bottles = bottleRepo.Select(BottleStandard.NFPA).ToList();
                }

                foreach (var x in logsSaved.logs)
                {
                    var logTypeInt = ConvertDatalogType(x.type);
                    if (logTypeInt != null)
                    {
                        var dataLog = DataLogFactory.GetDataLog(logTypeInt.Value);
                        if (dataLog != null)
                        {
                            Guid bottleId;
                            // A bottleSize that is null, or not a valid Guid, or that matches no
                            // loaded bottle, gives a null bottle.
                            var bottle = Guid.TryParse(x.bottleSize, out bottleId) ? bottles.FirstOrDefault(b => b.ID.Equals(bottleId)) : null;
                            dataLog.ReadLog(x.logBytes, bottle);
                            logs.AddRange(dataLog.Data);
                        }
                    }
                }
            }
            return logs;
        }

        /// <summary>
        /// Maps the saved file's log type to the domain type. Unmapped values return null so
        /// ReadA2LogFile skips them.
        /// </summary>
        private static DatalogType? ConvertDatalogType(SavedLog.LogType logType)
        {
            switch (logType)
            {
                case SavedLog.LogType.LogType_AlphaScout: return DatalogType.alphaScout;
                case SavedLog.LogType.LogType_M7: return DatalogType.M7;
                case SavedLog.LogType.LogType_G1: return DatalogType.G1;
                case SavedLog.LogType.LogType_SingleLineScout: return DatalogType.SingleLineScout;
                case SavedLog.LogType.LogType_M1: return DatalogType.M1;
                default: return null;
            }
        }

        /// <summary>
        /// Inverse of ConvertDatalogType for the same five types. Any other type maps to
        /// LogType_Unknown, which ExportDatalog skips.
        /// </summary>
        private static SavedLog.LogType GetLogType(DatalogModel.DatalogType origLogType)
        {
            switch (origLogType)
            {
                case DatalogModel.DatalogType.alphaScout: return SavedLog.LogType.LogType_AlphaScout;
                case DatalogModel.DatalogType.M7: return SavedLog.LogType.LogType_M7;
                case DatalogModel.DatalogType.G1: return SavedLog.LogType.LogType_G1;
                case DatalogModel.DatalogType.SingleLineScout: return SavedLog.LogType.LogType_SingleLineScout;
                case DatalogModel.DatalogType.M1: return SavedLog.LogType.LogType_M1;
                default: return SavedLog.LogType.LogType_Unknown;
            }
        }
    }
}
