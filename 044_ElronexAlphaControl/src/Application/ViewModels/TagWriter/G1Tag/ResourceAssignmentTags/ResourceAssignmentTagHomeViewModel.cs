/*
 * Lists resource-assignment records from the database and filters them by identifier text. The
 * user can open, edit, create or delete a record, and the selected record becomes the G1 tag
 * contents to write. On activation, a background worker loads all records into the master list
 * _allResourceAssignment. Each filter-text change starts a new worker that filters that list, and
 * FilteredResults is replaced with its result. Locking on this guards the master list, while
 * _syncLock orders worker completions and filter restarts.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Caliburn.Micro;
using Elronex.AlphaControl.Application.Coroutines;
using Elronex.AlphaControl.Domain.Mapper;
using Elronex.AlphaControl.Domain.Models.G1TagModels;
using Elronex.AlphaControl.Properties;
using Elronex.AlphaService.Database;
using G1TagContents = Elronex.Device.G1.TagWriter.Messages.G1TagContents;

namespace Elronex.AlphaControl.Application.ViewModels.TagWriter.G1Tag.ResourceAssignmentTags
{
  public class ResourceAssignmentTagHomeViewModel : ViewModelBase, IG1ResourceAssignmentTagViewModel
  {
    #region constructor

    public ResourceAssignmentTagHomeViewModel(IG1TagsViewModelFactory viewModelFactory, IG1ResourceAssignmentTagsViewModelParent parent)
    {
      _viewModelFactory = viewModelFactory;
      ResourceAssignmentMainViewModel = parent;
      FilteredResults = new BindableCollection<G1ResourceAssignment>();
      _allResourceAssignment = new List<G1ResourceAssignment>();
    }
    #endregion

    /// <summary>
    /// Each activation clears the master list and the shown list, then reloads every record. If the
    /// load fails (args.Error set), both lists stay empty and NoRecordsAvailable is left as it was.
    /// </summary>
    protected override void OnActivate()
    {
      base.OnActivate();
      lock (this)
      {
        _allResourceAssignment.Clear();
        FilteredResults = new BindableCollection<G1ResourceAssignment>();
        var worker = new BackgroundWorker();
        worker.DoWork += (sender, args) =>
          {
            using (var repository = NewDatabaseRepository<G1ResourceAssignment>())
              args.Result = repository.SelectAll().ToArray();
          };
        worker.RunWorkerCompleted += (sender, args) =>
          {
            lock (_syncLock)
            {
              var results = args.Error == null ? args.Result as IEnumerable<G1ResourceAssignment> : null;
              if (results != null)
              {
                // Keeps the previous selection by ID. If record 7 was selected, the reloaded
                // record with ID 7 becomes selected; if none matches, the selection becomes null
                // and CanWrite turns false.
                var temp = SelectedRecord;
                lock (this)
                {
                  _allResourceAssignment.AddRange(results);
                }
                FilteredResults = new BindableCollection<G1ResourceAssignment>(_allResourceAssignment);
                NotifyOfPropertyChange(() => FilteredResults);
                SelectedRecord = temp != null ? FilteredResults.FirstOrDefault(p => p.ID == temp.ID)
                  : null;
                NoRecordsAvailable = _allResourceAssignment.Count == 0;
              }
            }
          };
        worker.RunWorkerAsync();
      }
    }

    /// <summary>
    /// Serializes filter restarts with worker completion handlers, so only one of them changes
    /// _currentWorker or FilteredResults at a time.
    /// </summary>
    private readonly object _syncLock = new object();
    private bool _noRecordsAvailable;
    private string _idFilter;
    private BackgroundWorker _currentWorker;
    private readonly List<G1ResourceAssignment> _allResourceAssignment;
    private readonly IG1TagsViewModelFactory _viewModelFactory;

    private G1ResourceAssignment _selectedRecord;

    public G1ResourceAssignment SelectedRecord
    {
      get
      {
        return _selectedRecord;
      }
      set
      {
        _selectedRecord = value;
        CanWrite = _selectedRecord != null;
        NotifyOfPropertyChange(() => SelectedRecord);
      }
    }

    public IObservableCollection<G1ResourceAssignment> FilteredResults { get; private set; }

    public bool NoRecordsAvailable
    {
      get { return _noRecordsAvailable; }
      set
      {
        _noRecordsAvailable = value;
        NotifyOfPropertyChange(() => NoRecordsAvailable);
      }
    }

    /// <summary>
    /// Cancels any running search and starts a fresh one, so results for older text are not shown
    /// over newer ones.
    /// </summary>
    public void IdTextChanged(string text)
    {
      lock (_syncLock)
      {
        _idFilter = text;
        if (_currentWorker != null)
          _currentWorker.CancelAsync();
        _currentWorker = CreateSearch();
        _currentWorker.RunWorkerAsync();
      }
    }

    private BackgroundWorker CreateSearch()
    {
      var worker = new BackgroundWorker();
      worker.DoWork += (sender, args) =>
      {
        // Null or empty text yields the whole master list. Otherwise the list of matches for the
        // text is computed.
        if (!string.IsNullOrEmpty(_idFilter))
          args.Result = FindMatchesFromId(_idFilter);
        else
          args.Result = _allResourceAssignment;
      };
      worker.RunWorkerCompleted += (sender, args) =>
        {
          lock (_syncLock)
          {
            // A worker cancelled by newer text drops its result. The _currentWorker comparison
            // also drops results from any worker that is no longer the current one.
            if (worker.CancellationPending)
              return;
            if (_currentWorker == worker)
            {
              var results = args.Result as IEnumerable<G1ResourceAssignment>;
              if (results != null)
              {
                var temp = SelectedRecord;
                FilteredResults = new BindableCollection<G1ResourceAssignment>(results);
                NotifyOfPropertyChange(() => FilteredResults);
                SelectedRecord = temp != null ? FilteredResults.FirstOrDefault(p => p.ID == temp.ID) 
                  : null;
              }
              // Only the current worker clears this field, so a replaced worker cannot clear its
              // successor.
              _currentWorker = null;
            }
          }
        };
      worker.WorkerSupportsCancellation = true;
      return worker;
    }

    public void ShowDetails(G1ResourceAssignment assignment)
    {
      ResourceAssignmentMainViewModel.SwitchTo(
        _viewModelFactory.CreateResourceAssignmentDetails(
          assignment.ToModel(new ResourceAssignmentModel()), ResourceAssignmentMainViewModel));
    }

    public void EditDetails(G1ResourceAssignment assignment)
    {
      ResourceAssignmentMainViewModel.SwitchTo(
        _viewModelFactory.CreateEditResourceAssignment(
          assignment.ToModel(new ResourceAssignmentModel()), false, ResourceAssignmentMainViewModel));
    }

    /// <summary>
    /// After the user confirms, attaches the record to a new repository, deletes it and saves. It
    /// then clears the selection if it was this record, removes the record from both lists and
    /// recomputes NoRecordsAvailable.
    /// </summary>
    public void DeletePersonnel(G1ResourceAssignment assignment)
    {
      var coroutine = new MessengerConfirmationRoutine(Resources.G1ConfirmDeleteRecordHeader,
        string.Format(Resources.G1ConfirmDeleteRecordMessage, assignment.Identifier));
      Coroutine.BeginExecute(coroutine.GetEnumerator(), null,  (sender, args) =>
        {
          if (args.WasCancelled)
            return;
          using (var repository = NewDatabaseRepository<G1ResourceAssignment>())
          {
            var attachedRecord = repository.Attach(assignment);
            repository.Delete(attachedRecord);
            repository.SaveChanges();
            if (SelectedRecord != null && SelectedRecord.ID == assignment.ID)
              SelectedRecord = null;
            lock (this)
            {
              _allResourceAssignment.Remove(assignment);
            }
            if (FilteredResults.Contains(assignment))
              FilteredResults.Remove(assignment);
          }
          NoRecordsAvailable = _allResourceAssignment.Count == 0;
        });
    }

    public void CreateNew()
    {
      ResourceAssignmentMainViewModel.SwitchTo(
        _viewModelFactory.CreateEditResourceAssignment(
          new G1ResourceAssignment().ToModel(new ResourceAssignmentModel()), true, ResourceAssignmentMainViewModel));
    }

    /// <summary>
    /// Case-insensitive substring match on Identifier using the trimmed filter; for example, " ab"
    /// matches "XAB1". ToList copies the matches while the lock is held.
    /// </summary>
    private IEnumerable<G1ResourceAssignment> FindMatchesFromId(string idText)
    {
      lock (this)
      {
        return _allResourceAssignment
          .Where(assignment => assignment.Identifier.ToLower().Contains(idText.Trim().ToLower()))
          .ToList();
      }
    }

    public IG1ResourceAssignmentTagsViewModelParent ResourceAssignmentMainViewModel { get; private set; }
    private bool _canWrite;

    #region ITagDetailsViewModel Members

    /// <summary>
    /// The setter raises CanWriteChanged only on a real change, driven by SelectedRecord becoming
    /// null or non-null.
    /// </summary>
    public bool CanWrite
    {
      get { return _canWrite; }
      private set
      {
        if (_canWrite != value)
        {
          _canWrite = value;
          OnCanWriteChanged(_canWrite);
        }
      }
    }

    /// <summary>
    /// Null when no record is selected. Otherwise the record is mapped to a ResourceAssignmentModel
    /// and then to tag contents.
    /// </summary>
    public G1TagContents TagForWriting
    {
      get { return CanWrite? SelectedRecord.ToModel(new ResourceAssignmentModel()).ToTagContents() : null; }
    }

    public event EventHandler<CanWriteEventArgs> CanWriteChanged;
    #endregion

    private void OnCanWriteChanged(bool canWrite)
    {
      if (CanWriteChanged != null)
        CanWriteChanged(this, new CanWriteEventArgs(canWrite));
    }
  }
}
