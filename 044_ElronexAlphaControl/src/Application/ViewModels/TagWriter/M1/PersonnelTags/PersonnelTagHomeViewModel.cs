/*
 * Lists stored personnel records, filters them by firefighter and team name substrings, and starts
 * editing, creating, deleting or writing the selected record to a tag. Activation clears the cache
 * and loads every record on a BackgroundWorker; its completion fills the cache and rebuilds the
 * shown list. Each text change in either filter cancels the running search and starts a new worker
 * that reads both filter texts, and only the newest worker's result is applied. _lock guards the
 * cached list, and _syncLock serialises filter changes with the application of worker results. The
 * selection survives every list rebuild by matching on ID.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Caliburn.Micro;
using Elronex.AlphaControl.Application.Coroutines;
using Elronex.AlphaControl.Domain.Mapper;
using Elronex.AlphaControl.Domain.Models;
using Elronex.AlphaControl.Properties;
using Elronex.AlphaService.Database;
using Elronex.Device.SLS.TagWriter.Messages;
using Tag.MultiIsoInterface.Tag;

namespace Elronex.AlphaControl.Application.ViewModels.TagWriter.M1.PersonnelTags
{
    public class PersonnelTagHomeViewModel : PersonnelTagViewModelBase
    {
        /// <summary>
        /// In-memory cache of all records. Searches run against it, never against the database.
        /// </summary>
        private readonly List<M1PersonnelTag> _allPersonnel;
        private readonly IM1TagsViewModelFactory _viewModelFactory;
        private bool _noRecordsAvailable;
        private M1PersonnelTag _selectedRecord;
        private string _firefighterNameFilter;
        private string _teamNameFilter;
        /// <summary>
        /// The most recently started search. Completion handlers compare themselves with it to drop
        /// results that have been superseded.
        /// </summary>
        private BackgroundWorker _currentWorker;

        public override string Header
        {
            get { return Resources.M1TagPersonnelTagName; }
        }

        public M1PersonnelTag SelectedRecord
        {
            get { return _selectedRecord; }
            set
            {
                _selectedRecord = value;
                // Writing needs both a CodeSl2 tag and a selected record, so it is recomputed on
                // every selection change.
                CanWrite = _transponderInfo != null && _transponderInfo.TransponderType == TransponderType.CodeSl2 &&
                           _selectedRecord != null;
                NotifyOfPropertyChange(() => SelectedRecord);
            }
        }

        public IObservableCollection<M1PersonnelTag> FilteredResults { get; private set; }

        public bool NoRecordsAvailable
        {
            get { return _noRecordsAvailable; }
            set
            {
                _noRecordsAvailable = value;
                    NotifyOfPropertyChange(() => NoRecordsAvailable);
            }
        }

        public override bool CanSave
        {
            get { return false; }
        }

        public override bool CanCreateNew
        {
            get { return true; }
        }

        public override bool CanResetToDefaults
        {
            get { return false; }
        }
        /// <summary>
        /// _lock guards _allPersonnel; _syncLock orders filter changes against applying the results
        /// of load and search workers.
        /// </summary>
        private readonly Object _lock = new Object();
        private readonly Object _syncLock = new Object();

        public PersonnelTagHomeViewModel(IM1TagsViewModelFactory viewModelFactory, IPersonnelTagParentViewModel parent)
            : base(parent)
        {
            _viewModelFactory = viewModelFactory;
            FilteredResults = new BindableCollection<M1PersonnelTag>();
            _allPersonnel = new List<M1PersonnelTag>();
        }

        protected override void OnActivate()
        {
            base.OnActivate();
            // The lock covers only setting up the worker. The load and its completion run later,
            // and the completion takes _lock again just around AddRange.
            lock (_lock)
            {
                _allPersonnel.Clear();
                // The collection is replaced without a change notification, so the view only
                // receives a new collection once the load completes.
                FilteredResults = new BindableCollection<M1PersonnelTag>();
                var innerWorker = new BackgroundWorker();
                innerWorker.DoWork += (sender, args) =>
                {
                    using (var repository = new DatabaseRepository<M1PersonnelTag>(true, true, true))
                    {
                        // ToArray forces the query to run before the repository is disposed at the
                        // end of the using block.
                        args.Result = repository.SelectAll().ToArray();
                    }
                };
                innerWorker.RunWorkerCompleted += (sender, args) =>
                {
                    lock (_syncLock)
                    {
                        // A failed load, with Error set, leaves the cache empty and does not
                        // change NoRecordsAvailable.
                        if (args.Error == null && args.Result is IEnumerable<M1PersonnelTag> result)
                        {
                            var temp = SelectedRecord;
                            lock (_lock)
                            {
                                _allPersonnel.AddRange(result);
                            }
                            // The list shows every loaded record; filter texts already typed are
                            // not applied to it.
                            FilteredResults = new BindableCollection<M1PersonnelTag>(_allPersonnel);
                            NotifyOfPropertyChange(() => FilteredResults);
                            // Reselects by ID because the rebuilt list holds new instances. For
                            // example, if ID 7 was selected, the loaded record with ID 7 becomes
                            // selected, or the selection is null when it is gone.
                            SelectedRecord = temp != null ? FilteredResults.FirstOrDefault(p => p.ID == temp.ID) : null;
                            NoRecordsAvailable = _allPersonnel.Count == 0;
                        }
                    }
                };
                innerWorker.RunWorkerAsync();
            }
        }

        public void FirefighterNameTextChanged(string text)
        {
            lock (_syncLock)
            {
                _firefighterNameFilter = text;
                if (_currentWorker != null)
                {
                    // CancelAsync only sets CancellationPending. The old worker still runs to its
                    // end, but its completion handler discards the result.
                    _currentWorker.CancelAsync();
                }

                var worker = CreateSearch();
                _currentWorker = worker;
                worker.RunWorkerAsync();
            }
        }

        public void TeamNameTextChanged(string text)
        {
            lock (_syncLock)
            {
                _teamNameFilter = text;
                if (_currentWorker != null)
                {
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
            worker.DoWork += (sender, args) =>
            {
                // The filters are read when the worker runs, not when it is created, so a worker
                // always searches with the latest texts.
                var firefighterNameToSearch = !string.IsNullOrEmpty(_firefighterNameFilter);
                var teamNameToSearch = !string.IsNullOrEmpty(_teamNameFilter);
                // Both texts set requires both names to match; a single text searches only that
                // name; no text returns the whole cache. For example, "an" with an empty team
                // filter goes to FindMatchesFromFirefighterName.
                if (firefighterNameToSearch && teamNameToSearch)
                {
                    args.Result = FindMatches(_firefighterNameFilter, _teamNameFilter);
                }
                else if (teamNameToSearch)
                {
                    args.Result = FindMatchesFromTeamName(_teamNameFilter);
                }
                else if (firefighterNameToSearch)
                {
                    args.Result = FindMatchesFromFirefighterName(_firefighterNameFilter);
                }
                else
                {
                    // Hands back the cache list itself rather than a copy; the completion handler
                    // wraps it in a new collection.
                    args.Result = _allPersonnel;
                }
            };
            worker.RunWorkerCompleted += (sender, args) =>
            {
                lock (_syncLock)
                {
                    // Typing "a" and then "ab" quickly cancels the first worker and makes the
                    // second one current, so the first worker's result is skipped here.
                    if (worker.CancellationPending || _currentWorker != worker)
                    {
                        return;
                    }
                    if (args.Result is IEnumerable<M1PersonnelTag> result)
                    {
                        var temp = SelectedRecord;
                        FilteredResults = new BindableCollection<M1PersonnelTag>(result);
                        NotifyOfPropertyChange(() => FilteredResults);
                        SelectedRecord = temp != null ? FilteredResults.FirstOrDefault(p => p.ID == temp.ID) : null;
                    }

                    // Only the current worker reaches this line, so a superseded worker never
                    // clears the reference to its successor.
                    _currentWorker = null;
                }
            };
            worker.WorkerSupportsCancellation = true;
            return worker;
        }

        public void EditDetails(M1PersonnelTag personnel)
        {
            // Converts the stored entity into an editable model; false marks it as existing, so
            // the editor shows the edit header.
            PersonnelMainViewModel.SwitchTo(_viewModelFactory.CreateEditPersonnel(M1PersonnelTagMapper.ToModel(personnel, IsTeamNameSupported), false, PersonnelMainViewModel));
        }

        public void DeletePersonnel(M1PersonnelTag personnel)
        {
            // The record is formatted into the confirmation text through its ToString.
            var routine = new MessengerConfirmationRoutine(Resources.M1ConfirmDeleteRecordHeader, string.Format(Resources.M1ConfirmDeleteRecordMessage, personnel));
            Coroutine.BeginExecute(routine.GetEnumerator(), null, (sender, args) =>
            {
                if (!args.WasCancelled)
                {
                    using (var repository = new DatabaseRepository<M1PersonnelTag>(true, true, true))
                    {
                        // The entity comes from the cache rather than this repository, so it is
                        // attached before it can be deleted.
                        var record = repository.Attach(personnel);
                        repository.Delete(record);
                        repository.SaveChanges();
                        // Clears the selection when the deleted record was selected, which also
                        // recomputes CanWrite.
                        if (SelectedRecord != null && SelectedRecord.ID == personnel.ID)
                        {
                            SelectedRecord = null;
                        }

                        lock (_lock)
                        {
                            // Removes the same instance from both the cache and the shown list.
                            _allPersonnel.Remove(personnel);
                        }
                        if (FilteredResults.Contains(personnel))
                        {
                            FilteredResults.Remove(personnel);
                        }
                    }
                    NoRecordsAvailable = _allPersonnel.Count == 0;
                }
            });
        }
        public override void CreateNew()
        {
            // A blank model flagged as new. The editor's Save inserts it when no stored record has
            // its ID.
            PersonnelMainViewModel.SwitchTo(_viewModelFactory.CreateEditPersonnel(new M1PersonnelTagModel(), true, PersonnelMainViewModel));
        }

        public override void Save()
        {
        }

        public override void ResetToDefaults()
        {
        }

        private IEnumerable<M1PersonnelTag> FindMatches(string firefighterNameText, string teamNameText)
        {
            lock (_lock)
            {
                // The match ignores case and trims the filter text. ToList runs the query while
                // _lock is held; a lazy Where would enumerate the cache later, outside the lock.
                return _allPersonnel.Where(person => person.FirefighterName.ToLower().Contains(firefighterNameText.Trim().ToLower())
                    && person.TeamName.ToLower().Contains(teamNameText.Trim().ToLower())).ToList();
            }
        }

        private IEnumerable<M1PersonnelTag> FindMatchesFromFirefighterName(string firefighterNameText)
        {
            lock (_lock)
            {
                return _allPersonnel.Where(person => person.FirefighterName.ToLower().Contains(firefighterNameText.Trim().ToLower())).ToList();
            }
        }

        private IEnumerable<M1PersonnelTag> FindMatchesFromTeamName(string teamNameText)
        {
            lock (_lock)
            {
                return _allPersonnel.Where(person => person.TeamName.ToLower().Contains(teamNameText.Trim().ToLower())).ToList();
            }
        }

        public override M1TagConfigurationWriteRequest TagForWriting
        {
            get
            {
                // Returns null unless a supported tag is attached and a record is selected.
                if (CanWrite)
                {
                    var request = new M1TagConfigurationWriteRequest
                    {
                        personnel = M1PersonnelTagMapper.ToTagContents(M1PersonnelTagMapper.ToModel(SelectedRecord, true), IsTeamNameSupported),
                        tag_id = _transponderInfo.SerialNumber
                    };
                    return request;
                }
                return null;
            }
        }

        public override void OnTagWriterStateChanged(ITransponderInfo transponderInfo)
        {
            base.OnTagWriterStateChanged(transponderInfo);
            // Same rule as the SelectedRecord setter, but based on the base class's supported-tag
            // check.
            CanWrite = IsSupportedTagAttached && SelectedRecord != null;
        }
    }
}
