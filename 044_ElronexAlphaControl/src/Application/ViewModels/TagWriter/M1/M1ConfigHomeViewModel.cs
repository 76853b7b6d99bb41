/*
 * Lists saved M1 configs and filters them by tag name. OnActivate loads every row on a
 * BackgroundWorker into _allConfigs and shows them in FilteredResults, keeping the current
 * selection by ID. TagNameChanges starts a new search worker for each call and marks the previous
 * one cancelled, so only the latest search's result is applied. The actions open details, edit or
 * new views through the factory and the parent's SwitchTo, and delete a row after a confirmation
 * dialog. _lockObj guards _allConfigs, while _syncLock serialises the filter state and the
 * completion handlers. The selection drives CanWrite and the computed Config.
 */
namespace Elronex.AlphaControl.Application.ViewModels.TagWriter.M1
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using Caliburn.Micro;
    using Elronex.AlphaControl.Domain.Mapper;
    using Elronex.AlphaControl.Domain.Models;
    using Elronex.AlphaService.Database;
    using Elronex.Library;
    using Elronex.AlphaControl.Application.Coroutines;
    using Elronex.AlphaControl.Properties;

    /// <summary>
    /// Configuration home.
    /// </summary>
    public class M1ConfigHomeViewModel : ViewModelBase, IM1ConfigViewModel, IM1ConfigDetailsViewModel
    {
        /// <summary>
        /// Backs NoSavedConfigurations; it starts true and is recomputed only after a completed
        /// load or a delete.
        /// </summary>
        bool _noRecordsAvailable = false;
        /// <summary>
        /// The worker reads this field when DoWork runs, not when it is created, so it may see text
        /// newer than the text that started it.
        /// </summary>
        private string _tagNameFilter = null;
        /// <summary>
        /// Full result of the last load; every tag filter is computed from this list, never from
        /// FilteredResults.
        /// </summary>
        private readonly List<M1SystemConfig> _allConfigs;
        private readonly IM1ConfigViewModelFactory _viewModelFactory;
        private M1SystemConfig _selectedRecord = null;
        private bool _canWrite = false;
        /// <summary>
        /// The latest search worker, or null once its result has been handled.
        /// </summary>
        private BackgroundWorker _currentWorker = null;
        /// <summary>
        /// Serialises TagNameChanges with the load and search completion handlers.
        /// </summary>
        private readonly object _syncLock = new object();
        /// <summary>
        /// Guards _allConfigs against the search workers, which read it on background threads.
        /// </summary>
        private readonly object _lockObj = new object();

        public M1SystemConfig SelectedRecord
        {
            get
            {
                return _selectedRecord;
            }

            set
            {
                _selectedRecord = value;
                // Any non-null selection enables writing; the setter raises CanWriteChanged only
                // when the value actually flips.
                CanWrite = (_selectedRecord != null);
                NotifyOfPropertyChange(() => SelectedRecord);
            }
        }

        public IObservableCollection<M1SystemConfig> FilteredResults { get; private set; }

        public bool NoSavedConfigurations
        {
            get
            {
                return _noRecordsAvailable;
            }

            set
            {
                _noRecordsAvailable = value;
                NotifyOfPropertyChange(() => NoSavedConfigurations);
            }
        }

        public M1ConfigHomeViewModel(IM1ConfigViewModelFactory viewModelFactory, IM1ConfigViewModelParent parent)
        {
            _viewModelFactory = viewModelFactory;
            ConfigParentViewModel = parent;
            FilteredResults = new BindableCollection<M1SystemConfig>();
            _allConfigs = new List<M1SystemConfig>();
            _noRecordsAvailable = true;
        }

        protected override void OnActivate()
        {
            base.OnActivate();
            lock (_lockObj)
            {
                // Clearing first keeps repeated activations from adding the same rows twice.
                _allConfigs.Clear();
                FilteredResults = new BindableCollection<M1SystemConfig>();

                var worker = new BackgroundWorker();

                worker.DoWork += (sender, args) =>
                {
                    using (var repository = ServiceLocator.Instance.Resolve<IDatabaseRepositoryFactory>().CreateDatabaseRepository<M1SystemConfig>(true, true, true))
                    {
                        // ToArray materialises the rows before the using block disposes the
                        // repository.
                        args.Result = repository.SelectAll().ToArray();
                    }
                };

                // BackgroundWorker raises this on the synchronization context captured by
                // RunWorkerAsync, which is typically the UI thread.
                worker.RunWorkerCompleted += (sender, args) =>
                {
                    lock (_syncLock)
                    {
                        // On an error or an unexpected result type nothing changes: the list stays
                        // empty and NoSavedConfigurations keeps its previous value.
                        if (args.Error == null && args.Result is IEnumerable<M1SystemConfig> configs)
                        {
                            var temp = SelectedRecord;
                            lock (_lockObj)
                            {
                                _allConfigs.AddRange(configs);
                            }
                            FilteredResults = new BindableCollection<M1SystemConfig>(_allConfigs);
                            NotifyOfPropertyChange(() => FilteredResults);
                            // The reloaded list holds new objects, so the selection is matched by
                            // ID. For example, if ID 7 was selected and is reloaded, the new
                            // object with ID 7 is selected; if it is gone, the selection becomes
                            // null and CanWrite turns false.
                            SelectedRecord = temp != null ? FilteredResults?.FirstOrDefault(p => p.ID == temp.ID) : null;
                            // Based on the full list, so a filter that matches nothing does not
                            // report that there are no saved configurations.
                            NoSavedConfigurations = _allConfigs.Count == 0;
                        }
                    }
                };

                worker.RunWorkerAsync();
            }
        }

        #region Search By Tag Name

        public void TagNameChanges(string text)
        {
            lock (_syncLock)
            {
                _tagNameFilter = text;

                if (_currentWorker != null)
                {
                    // CancelAsync only sets CancellationPending. DoWork never checks it, so the
                    // old search still runs to the end, but its completion handler returns early.
                    _currentWorker.CancelAsync();
                }

                var worker = CreateSearch();
                _currentWorker = worker;
                worker.RunWorkerAsync();
            }
        }

        private BackgroundWorker CreateSearch()
        {
            var worker = new BackgroundWorker();
            // Empty or blank text trims to "", and Contains("") is true for every tag name, so
            // clearing the box shows all configs again.
            worker.DoWork += (sender, args) => { args.Result = FindMatchesFromTagName(_tagNameFilter); };

            worker.RunWorkerCompleted += (sender, args) =>
                                            {
                                                lock (_syncLock)
                                                {
                                                    // Drops the result of a search that was superseded
                                                    // by a later keystroke.
                                                    if (worker.CancellationPending)
                                                    {
                                                        return;
                                                    }

                                                    // A second guard: only the worker still stored as
                                                    // current may replace FilteredResults.
                                                    if (ReferenceEquals(_currentWorker, worker))
                                                    {
                                                        if (args.Result is IEnumerable<M1SystemConfig> configs)
                                                        {
                                                            var temp = SelectedRecord;
                                                            FilteredResults = new BindableCollection<M1SystemConfig>(configs);
                                                            NotifyOfPropertyChange(() => FilteredResults);
                                                            SelectedRecord = temp != null ? FilteredResults?.FirstOrDefault(p => p.ID == temp.ID) : null;
                                                        }

                                                        // Clearing the field means a later call has no
                                                        // earlier worker to cancel.
                                                        _currentWorker = null;
                                                    }
                                                }
                                            };

            worker.WorkerSupportsCancellation = true;
            return worker;
        }

        #endregion Search By Tag Name

        #region Actions

        /// <summary>
        /// Displays the details.
        /// </summary>
        /// <param name="config">The configuration.</param>
        public void ShowDetails(M1SystemConfig config)
        {
            // The details view gets a model mapped from the row, not the row itself.
            ConfigParentViewModel.SwitchTo(_viewModelFactory.CreateConfigDetails(M1ConfigMapper.ToModel(config), ConfigParentViewModel));
        }

        /// <summary>
        /// Edits the details.
        /// </summary>
        /// <param name="config">The configuration.</param>
        public void EditDetails(M1SystemConfig config)
        {
            ConfigParentViewModel.SwitchTo(_viewModelFactory.CreateEditConfig(Elronex.AlphaControl.Domain.Mapper.M1ConfigMapper.ToModel(config), false, ConfigParentViewModel));
        }

        /// <summary>
        /// Deletes the configuration.
        /// </summary>
        /// <param name="config">The configuration.</param>
        public void DeleteConfig(M1SystemConfig config)
        {
            // Nothing is deleted until the dialog completes; the callback checks WasCancelled
            // first.
            var routine = ServiceLocator.Instance.Resolve<ICoRoutineFactory>().ConfirmationDialog(
                                Resources.G1ConfirmDeleteRecordHeader, string.Format(Resources.G1ConfirmDeleteRecordMessage, config));

            routine.Execute(args => {
                                        if (!args.WasCancelled)
                                        {
                                            using (var repository = ServiceLocator.Instance.Resolve<IDatabaseRepositoryFactory>().CreateDatabaseRepository<M1SystemConfig>(true, true, true))
                                            {
                                                // The row came from a different repository instance,
                                                // so it is attached to this one before Delete.
                                                var attached = repository.Attach(config);
                                                repository.Delete(attached);
                                                repository.SaveChanges();
                                                // Matched by ID so a deleted selected record is
                                                // cleared even if the instance differs; this also
                                                // turns CanWrite off.
                                                if (SelectedRecord != null && SelectedRecord.ID == config.ID)
                                                {
                                                    SelectedRecord = null;
                                                }

                                                lock (_lockObj)
                                                {
                                                    // List.Remove uses the element type's Equals, so
                                                    // removal depends on the same instance or an
                                                    // equality override.
                                                    _allConfigs.Remove(config);
                                                }

                                                if (FilteredResults.Contains(config))
                                                {
                                                    FilteredResults.Remove(config);
                                                }

                                                NoSavedConfigurations = _allConfigs.Count == 0;
                                            }
                                        }
                                    });
        }

        /// <summary>
        /// The swith to edit config view model when the user click on Create New button.
        /// </summary>
        public void CreateNew()
        {
            // A blank entity is mapped to a model, and isNew set to true makes the edit view show
            // the create header.
            ConfigParentViewModel.SwitchTo(_viewModelFactory.CreateEditConfig(M1ConfigMapper.ToModel(new M1SystemConfig()), true, ConfigParentViewModel));            
        }

        #endregion Actions

        #region Unused Required Members for Toolbar

        public void Save()
        {
            throw new NotSupportedException();
        }
        public void Edit()
        {
            throw new NotSupportedException();
        }
        public void ResetToDefaults()
        {
            throw new NotSupportedException();
        }
        #endregion

        private IEnumerable<M1SystemConfig> FindMatchesFromTagName(string idText)
        {
            lock (_lockObj)
            {
                // Case-insensitive substring match on the trimmed text. For example, "  Ab "
                // becomes "ab" and matches the tag name "CAB-1". ToList completes inside the lock.
                return _allConfigs.Where(config => config.TagName.ToLower().Contains(idText.Trim().ToLower())).ToList();
            }
        }

        #region Properties/IConfigViewModel Members

        public IM1ConfigViewModelParent ConfigParentViewModel { get; private set; }

        public M1ConfigModel Config
        {
            get
            {
                // Builds a new model from the selected row on every read; null when nothing is
                // selected.
                return SelectedRecord != null ? M1ConfigMapper.ToModel(SelectedRecord) : null;
            }
        }
        #endregion

        #region ViewModel Toolbar Properties

        public bool CanWrite
        {
            get
            {
                return _canWrite;
            }

            private set
            {
                if (_canWrite != value)
                {
                    _canWrite = value;
                    OnCanWriteChanged(_canWrite);
                }
            }
        }

        public bool CanAdd
        {
            get
            {
                // Always true, so the parent's Add reaches CreateNew here.
                return true;
            }
        }
        public bool CanEdit { get { return false; } }
        public bool CanReset { get { return false; } }
        public bool CanSave { get { return false; } }

        /// <summary>
        /// Event to notify parent view model that canwrite has changed.
        /// </summary>
        public event EventHandler<CanWriteEventArgs> CanWriteChanged;

        private void OnCanWriteChanged(bool canWrite)
        {
            if (CanWriteChanged != null)
            {
                CanWriteChanged(this, new CanWriteEventArgs(canWrite));
            }
        }

        #endregion ViewModel Toolbar Properties
    }
}
