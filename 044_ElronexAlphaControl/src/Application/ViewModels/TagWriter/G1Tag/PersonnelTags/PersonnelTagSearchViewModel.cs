/*
 * Keeps all personnel rows in memory and filters them by identifier and last name on background
 * workers, publishing the matches as FilteredResults. Activation loads every row from the database
 * into _allPersonnel on a worker. Each text change stores its filter, cancels the running search
 * and starts a new one. A finished search replaces FilteredResults only if it is still the current
 * worker and was not cancelled, and it tries to keep the selected record by ID. Selecting a record
 * drives CanWrite, which is passed to an optional owner and raised as CanWriteChanged.
 */
namespace Elronex.AlphaControl.Application.ViewModels.TagWriter.G1Tag.PersonnelTags
{
    using Caliburn.Micro;
    using Elronex.AlphaControl.Domain.Mapper;
    using Elronex.AlphaService.Database;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;

    /// <summary> Different Searches Implemented <br />
    /// - Search ID Filter <br />
    /// - Search Last Name Filter <br />
    /// - Search both Filters
    /// </summary>
    public class PersonnelTagSearchViewModel : ViewModelBase
    {
        private bool _noRecordsAvailable;
        private string _idFilter;
        private string _lastNameFilter;
        private BackgroundWorker _currentWorker;
        private G1Personnel _selectedRecord;
        private bool _canWrite;
        private readonly ICanWriteOwner _owner;
        /// <summary>
        /// Full list of rows loaded from the database. Readers and writers lock on the list itself,
        /// and derived classes remove from it.
        /// </summary>
        protected readonly List<G1Personnel> _allPersonnel;
        /// <summary>
        /// Serialises GetPersonnelRecords calls while they clear the lists and start the load
        /// worker.
        /// </summary>
        private readonly object _dbLock = new object();
        /// <summary>
        /// Taken by the text handlers and by the completion handlers, so a new search cannot start
        /// while results are being published.
        /// </summary>
        private readonly object _syncLock = new object();

        public bool CanWrite
        {
            get => _canWrite;
            private set
            {
                if (_canWrite != value)
                {
                    _canWrite = value;
                    // The owner, if there is one, is told before the event is raised.
                    _owner?.SetCanWrite(value);
                    OnCanWriteChanged(_canWrite);
                }
            }
        }

        public event EventHandler<CanWriteEventArgs> CanWriteChanged;

        public bool NoRecordsAvailable
        {
            get => _noRecordsAvailable;
            set
            {
                _noRecordsAvailable = value;
                NotifyOfPropertyChange(() => NoRecordsAvailable);
            }
        }

        public G1Personnel SelectedRecord
        {
            get => _selectedRecord;
            set
            {
                _selectedRecord = value;
                // Writing is allowed exactly when a record is selected, so setting null turns it
                // off.
                CanWrite = _selectedRecord != null;
                NotifyOfPropertyChange(() => SelectedRecord);
            }
        }

        public IObservableCollection<G1Personnel> FilteredResults { get; private set; }

        public PersonnelTagSearchViewModel()
        {
            FilteredResults = new BindableCollection<G1Personnel>();
            _allPersonnel = new List<G1Personnel>();
        }

        public PersonnelTagSearchViewModel(ICanWriteOwner owner)
            : this()
        {
            _owner = owner;
        }

        /// <summary> Every time a new character is entered the Search Task for ID Filter needs to be triggered </summary>
        public void IdTextChanged(string text)
        {
            lock (_syncLock)
            {
                _idFilter = text;
                // This only requests cancellation. The old worker may still finish, and its
                // completion handler then drops its result.
                _currentWorker?.CancelAsync();
                var worker = CreateSearch();
                _currentWorker = worker;
                worker.RunWorkerAsync();
            }
        }

        /// <summary> Every time a new character is entered the Search Task for Last Name needs to be triggered </summary>
        public void LastNameTextChanged(string text)
        {
            lock (_syncLock)
            {
                _lastNameFilter = text;
                _currentWorker?.CancelAsync();
                var worker = CreateSearch();
                _currentWorker = worker;
                worker.RunWorkerAsync();
            }
        }

        protected override void OnActivate()
        {
            base.OnActivate();
            GetPersonnelRecords();
        }

        private void OnCanWriteChanged(bool canWrite)
        {
            CanWriteChanged?.Invoke(this, new CanWriteEventArgs(canWrite));
        }

        private BackgroundWorker CreateSearch()
        {
            var worker = new BackgroundWorker();
            worker.DoWork += SearchRoutine;
            worker.RunWorkerCompleted += (sender, args) =>
            {
                lock (_syncLock)
                {
                    // A cancelled worker's result is dropped, because a newer search replaces it.
                    if (worker.CancellationPending)
                    {
                        return;
                    }

                    // A worker that is no longer current is ignored as well. Only the current
                    // worker clears _currentWorker when it finishes.
                    if (_currentWorker == worker)
                    {
                        if (args.Result is IEnumerable<G1Personnel> result)
                        {
                            var temp = SelectedRecord;
                            FilteredResults = new BindableCollection<G1Personnel>(result);
                            NotifyOfPropertyChange(() => FilteredResults);
                            // Keeps the selection across a new result set by looking up the same
                            // ID. If the record is not among the matches, the selection and
                            // CanWrite are cleared.
                            SelectedRecord = temp != null ? FilteredResults.FirstOrDefault(p => p.ID == temp.ID) : null;
                        }

                        _currentWorker = null;
                    }
                }
            };
            worker.WorkerSupportsCancellation = true;

            return worker;
        }

        private void SearchRoutine(object sender, DoWorkEventArgs args)
        {
            // A null or empty filter counts as unset, so clearing a box widens the search. With
            // both filters unset, the full list instance itself becomes the result.
            var hasId = !string.IsNullOrEmpty(_idFilter);
            var hasLastName = !string.IsNullOrEmpty(_lastNameFilter);

            if (hasId && hasLastName)
            {
                args.Result = FindMatches(_idFilter, _lastNameFilter);
                return;
            }

            if (hasLastName)
            {
                args.Result = FindMatchesFromLastName(_lastNameFilter);
                return;
            }

            if (hasId)
            {
                args.Result = FindMatchesFromId(_idFilter);
                return;
            }

            args.Result = _allPersonnel; //nothing entered in filters, then return all personnel
        }

        public void GetPersonnelRecords()
        {
            lock (_dbLock)
            {
                lock (_allPersonnel)
                {
                    // Clears the cached list and the visible results before the reload, so stale
                    // rows are not shown while the worker reads the database.
                    _allPersonnel.Clear();
                }
                FilteredResults = new BindableCollection<G1Personnel>();

                var worker = new BackgroundWorker();
                worker.DoWork += (sender, args) =>
                {
                    using (var db = NewDatabaseRepository<G1Personnel>())
                    {
                        // ToArray materialises all rows before the repository is disposed at the
                        // end of the using block.
                        args.Result = db.SelectAll().ToArray();
                    }
                };
                worker.RunWorkerCompleted += (sender, args) =>
                {
                    lock (_syncLock)
                    {
                        // On a load error nothing is published, so the lists stay empty and
                        // NoRecordsAvailable keeps its previous value.
                        if (args.Error == null && args.Result is IEnumerable<G1Personnel> result)
                        {
                            var temp = SelectedRecord;
                            lock (_allPersonnel)
                            {
                                _allPersonnel.AddRange(result);
                            }
                            // After a reload the visible list is the whole set, whatever text is
                            // in the filters.
                            FilteredResults = new BindableCollection<G1Personnel>(_allPersonnel);
                            NotifyOfPropertyChange(() => FilteredResults);
                            SelectedRecord = temp != null ? FilteredResults.FirstOrDefault(p => p.ID == temp.ID) : null;

                            NoRecordsAvailable = _allPersonnel.Count == 0;
                        }
                    }
                };
                worker.RunWorkerAsync();
            }
        }

        private IEnumerable<G1Personnel> FindMatches(string idText, string lastNameText)
        {
            lock (_allPersonnel)
            {
                return _allPersonnel.Where(person =>
                {
                    // Both parts must match, and each is a case-insensitive substring test on
                    // trimmed input. For example, id text " 12 " matches identifier "A123", and
                    // last name "sm" matches "Smith".
                    return person.Identifier.ToLower().Contains(idText.Trim().ToLower()) &&
                        person.LastName.ToLower().Contains(lastNameText.Trim().ToLower());
                }).ToList();
            }
        }

        private IEnumerable<G1Personnel> FindMatchesFromId(string idText)
        {
            lock (_allPersonnel)
            {
                // ToList builds a new list inside the lock, so the result is separate from
                // _allPersonnel.
                return _allPersonnel.Where(person => person.Identifier.ToLower().Contains(idText.Trim().ToLower())).ToList();
            }
        }

        private IEnumerable<G1Personnel> FindMatchesFromLastName(string lastNameText)
        {
            lock (_allPersonnel)
            {
                return _allPersonnel.Where(person => person.LastName.ToLower().Contains(lastNameText.Trim().ToLower())).ToList();
            }
        }
    }
}
