/*
 * Lists saved G1 system configurations, filters them by tag name, and produces tag contents from
 * the selected one. Activation reloads every configuration from the database on a BackgroundWorker
 * and rebuilds FilteredResults on completion. Each tag-name change starts a new background search
 * over the loaded list, and only the newest search may replace the results. Selection drives
 * CanWrite, which raises CanWriteChanged only when it changes. Showing, editing and creating
 * records hand a new view model to the parent, and deleting removes a record from the database and
 * from both lists.
 */
namespace Elronex.AlphaControl.Application.ViewModels.TagWriter.G1Tag.ConfigTags
{
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using Elronex.AlphaControl.Application.Coroutines;
    using Elronex.AlphaControl.Application.ViewModels.TagWriter.G1Tag.PersonnelTags;
    using Elronex.AlphaControl.Domain.Mapper;
    using Elronex.AlphaControl.Domain.Models.G1TagModels;
    using Elronex.AlphaControl.Properties;
    using Elronex.AlphaService.Database;
    using Caliburn.Micro;
    using Elronex.Device.G1.TagWriter.Messages;
    using System;
    using Elronex.Library;
    using Elronex.Library.Collections.Generic;

    /// <summary>
    /// The view model associated with the saved configuration tags
    /// </summary>
    public class ConfigTagHomeViewModel : ViewModelBase, IG1ConfigTagViewModel, IG1TagDetailsViewModel
    {
        #region Private Fields

        private bool _noRecordsAvailable;
        private string _tagNameFilter;
        private BackgroundWorker _currentWorker;
        /// <summary>
        /// Holds the full set loaded on activation, and searches filter from this list. Access is
        /// guarded with lock (this).
        /// </summary>
        private readonly List< G1SystemConfig > _allConfigs;
        private readonly IG1TagsViewModelFactory _viewModelFactory;
        /// <summary>
        /// Serialises search and load completion handlers against TagNameChanges, so that
        /// _currentWorker and FilteredResults are swapped one at a time.
        /// </summary>
        private readonly object _syncLock = new object();
        private G1SystemConfig _selectedRecord;
        private bool _canWrite;
        #endregion

        #region Properties

        /// <summary>
        /// Gets the currently selected configuration record
        /// </summary>
        public G1SystemConfig SelectedRecord
        {
            get
            {
                return _selectedRecord;
            }
            set
            {
                _selectedRecord = value;
                // Selecting any record makes the tag writable, and clearing the selection makes it
                // unwritable.
                CanWrite = _selectedRecord != null;
                NotifyOfPropertyChange(() => SelectedRecord);
            }
        }


        /// <summary>
        /// Gets a collection containing the matching configuration records
        /// </summary>
        public IObservableCollection< G1SystemConfig > FilteredResults { get; private set; }

        /// <summary>
        /// Gets a value indicating if no records are available
        /// </summary>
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

        #endregion

        #region Construction

        public ConfigTagHomeViewModel(IG1TagsViewModelFactory viewModelFactory, IG1ConfigTagsViewModelParent parent)
        {
            _viewModelFactory = viewModelFactory;
            ConfigParentViewModel = parent;
            FilteredResults = new BindableCollection<G1SystemConfig>();
            _allConfigs = new List<G1SystemConfig>();
        }

        #endregion

        #region ViewModelBase overrides

        protected override void OnActivate()
        {
            base.OnActivate();

            lock (this)
            {
                // The old list is cleared, and an empty collection is assigned without a change
                // notification before the reload starts.
                _allConfigs.Clear();
                FilteredResults = new BindableCollection<G1SystemConfig>();

                var performRetrieval = new BackgroundWorker();
                performRetrieval.DoWork += (sender, args) =>
                {
                    using (var repo = NewDatabaseRepository<G1SystemConfig>())
                    {
                        args.Result = repo.SelectAll().ToArray();
                    }
                };

                performRetrieval.RunWorkerCompleted += (sender, args) =>
                {
                    lock (_syncLock)
                    {
                        // On a failed load nothing is updated, so the lists stay empty and
                        // NoSavedConfigurations keeps its last value.
                        if (args.Error == null && args.Result is IEnumerable<G1SystemConfig> items)
                        {
                            var temp = SelectedRecord;
                            lock (this)
                            {
                                _allConfigs.AddRange(items);
                            }
                            // The rebuilt list holds every loaded record, not the current tag-name
                            // filter.
                            FilteredResults = new BindableCollection<G1SystemConfig>(_allConfigs);
                            NotifyOfPropertyChange(() => FilteredResults);
                            // The selection is matched again by ID against the reloaded instances.
                            // For example, if ID 7 was selected and ID 7 is reloaded, the new
                            // instance is selected; otherwise the selection becomes null and
                            // CanWrite turns false.
                            SelectedRecord =
                                temp == null ? null : FilteredResults.FirstOrDefault(p => p.ID == temp.ID);
                            NoSavedConfigurations = _allConfigs.Count == 0;
                        }
                    }
                };

                performRetrieval.RunWorkerAsync();
            }
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// Invoked when text in the Tag name field changes
        /// </summary>
        /// <param name="text">the new text</param>
        public void TagNameChanges(string text)
        {
            lock (_syncLock)
            {
                _tagNameFilter = text;
                if (_currentWorker != null)
                {
                    // CancelAsync only sets CancellationPending. The running search still
                    // finishes, but its completion handler discards the result.
                    _currentWorker.CancelAsync();
                }

                _currentWorker = CreateSearch();
                _currentWorker.RunWorkerAsync();
            }
        }

        #endregion

        #region Private Methods

        private BackgroundWorker CreateSearch()
        {
            var worker = new BackgroundWorker();

            worker.DoWork += (sender, args) =>
            {
                args.Result = FindMatchesFromTagName(_tagNameFilter);
            };

            worker.RunWorkerCompleted += (sender, args) =>
            {
                lock (_syncLock)
                {
                    // Results from a cancelled search are dropped here.
                    if (worker.CancellationPending)
                    {
                        return;
                    }

                    // A worker that is no longer current is ignored, so an older search that
                    // completes late cannot overwrite newer results. Only the current worker
                    // clears _currentWorker.
                    if (_currentWorker == worker)
                    {
                        if (args.Result is IEnumerable<G1SystemConfig> results)
                        {
                            var temp = SelectedRecord;
                            FilteredResults = new BindableCollection<G1SystemConfig>(results);
                            NotifyOfPropertyChange(() => FilteredResults);
                            // The selection is restored by ID when the previously selected record
                            // is still among the matches; otherwise it is cleared.
                            SelectedRecord =
                                temp == null ? null : FilteredResults.FirstOrDefault(p => p.ID == temp.ID);
                        }

                        _currentWorker = null;
                    }
                }
            };

            worker.WorkerSupportsCancellation = true;
            return worker;
        }

        public void ShowDetails(G1SystemConfig config)
        {
            // Make sure we get back to where we started...
            ConfigParentViewModel.SwitchTo(_viewModelFactory.CreateConfigDetails(config.ToModel(), ConfigParentViewModel));
        }

        /// <summary>
        /// Opens the editor with false as the second argument, where CreateNew passes true with a
        /// fresh record.
        /// </summary>
        public void EditDetails(G1SystemConfig config)
        {
            // Make sure we get back to where we started...
            ConfigParentViewModel.SwitchTo(_viewModelFactory.CreateEditConfig(config.ToModel(), false, ConfigParentViewModel));
        }

        public void DeleteConfig(G1SystemConfig config)
        {
            var confirAction = new MessengerConfirmationRoutine(Resources.G1ConfirmDeleteRecordHeader, string.Format(Resources.G1ConfirmDeleteRecordMessage, config));
            // The repository work runs only if the confirmation routine completes without
            // cancellation.
            Coroutine.BeginExecute(confirAction.GetEnumerator(), null, (sender, args) =>
            {
                if (!args.WasCancelled)
                {
                    using (var repo = ServiceLocator.Instance.Resolve<IDatabaseRepositoryFactory>()
                        .CreateDatabaseRepository<G1SystemConfig>(true, true, true))
                    {
                        var item = repo.Attach(config);
                        repo.Delete(item);
                        repo.SaveChanges();

                        // The selection is compared by ID because it may be a different instance
                        // than config after a reload.
                        if (SelectedRecord != null && SelectedRecord.ID == config.ID)
                        {
                            SelectedRecord = null;
                        }

                        lock (this)
                        {
                            // Removal from both lists uses the collections' own equality with
                            // config, while the selection check above compares IDs.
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

        public void CreateNew()
        {
            ConfigParentViewModel.SwitchTo(_viewModelFactory.CreateEditConfig(new G1SystemConfig().ToModel(),
                true, ConfigParentViewModel));
        }
        /// <summary>
        /// Searches the loaded configurations for tags matching the supplied TagName
        /// </summary>
        /// <param name="idText">the TagName to search for</param>
        /// <returns>an Enumerable of matching tags</returns>
        private IEnumerable<G1SystemConfig> FindMatchesFromTagName(string idText)
        {
            lock (this)
            {
                // Matching is a case-insensitive substring test against the trimmed filter. For
                // example, " Alpha " matches a TagName of "MyALPHAtag", and a filter that is blank
                // after trimming matches every record.
                return _allConfigs.Where(config => config.TagName.ToLower().Contains(idText.Trim().ToLower())).ToList();
            }
        }

        #endregion

        public IG1ConfigTagsViewModelParent ConfigParentViewModel { get; private set; }

        /// <summary>
        /// Occurs when CanWrite value changes
        /// </summary>
        public event EventHandler<CanWriteEventArgs> CanWriteChanged;

        /// <summary>
        /// Gets a value indicating whether this tag is a valid tag ready for writing
        /// </summary>
        public bool CanWrite 
        {
            get
            { 
                // Set only through the SelectedRecord setter, so it stays true exactly while a
                // record is selected.
                return _canWrite;
            }
            private set
            {
                // Repeated assignments of the same value raise no event.
                if (_canWrite != value)
                {
                    _canWrite = value;
                    OnCanWriteChanged(_canWrite);
                }
            }
        }

        /// <summary>
        /// Gets tag contents to write
        /// </summary>
        public G1TagContents TagForWriting
        {
            get
            {
                if (!CanWrite)
                {
                    return null;
                }
                // Reached only while a record is selected, so SelectedRecord is non-null here.
                return SelectedRecord.ToModel().ToTagContents();
            }
        }

        /// <summary>
        /// Notifies of the CanWrite value changed
        /// </summary>
        /// <param name="canWrite"></param>
        void OnCanWriteChanged(bool canWrite)
        {
            CanWriteChanged?.Invoke(this, new CanWriteEventArgs(canWrite));
        }
    }
}
