/*
 * Edit view for one resource assignment. It works on a clone of the passed-in model and tracks the
 * clone's HasErrors to decide whether writing is allowed. On Save it stores the clone in the
 * database and copies it back into the original. Tag data read from the device can replace the
 * working copy through SetTagData. It listens to the event aggregator only while active.
 */
using System;
using Elronex.AlphaControl.Domain.Models.G1TagModels;
using Elronex.Device.G1.TagWriter.Messages;
using Caliburn.Micro;
using Elronex.AlphaControl.Domain.Mapper;
using Elronex.AlphaControl.Properties;
using Elronex.AlphaService.Database;

namespace Elronex.AlphaControl.Application.ViewModels.TagWriter.G1Tag.ResourceAssignmentTags
{
    public class ResourceAssignmentTagEditViewModel : ViewModelBase, IG1ResourceAssignmentTagViewModel
    {
        /// <summary>
        /// The caller's instance; it stays untouched until a save succeeds and is the baseline for
        /// ResetToDefaults.
        /// </summary>
        private readonly Domain.Models.G1TagModels.ResourceAssignmentModel _original;
        private readonly bool _isNew;
        private readonly IEventAggregator _messenger;
        private Domain.Models.G1TagModels.ResourceAssignmentModel _assignment;
        private bool _canWrite;
        public ResourceAssignmentModel Assignment
        {
            get { return _assignment; }
            private set
            {
                _assignment = value;
                // Each new model gets a handler so that CanWrite follows its HasErrors. For
                // example, fixing the last validation error flips CanWrite to true and raises
                // CanWriteChanged.
                _assignment.PropertyChanged += (sender, args) =>
                {
                    if (args.PropertyName.Equals("HasErrors"))
                    {
                        CanWrite = !Assignment.HasErrors;
                    }
                };
                CanWrite = !Assignment.HasErrors;
                NotifyOfPropertyChange(()=>Assignment);
            }
        }

        public ResourceAssignmentTagEditViewModel(Domain.Models.G1TagModels.ResourceAssignmentModel assignment, bool isNew, IEventAggregator messenger, IG1ResourceAssignmentTagsViewModelParent parent)
        {
            _messenger = messenger;
            ResourceAssignmentMainViewModel = parent;
            _original = assignment;
            // Editing a clone keeps unsaved changes out of the caller's model.
            Assignment = G1PersonnelMapper.Clone(_original);
            _isNew = isNew;
        }

        public void SetTagData(Domain.Models.G1TagModels.ResourceAssignmentModel model)
        {
            Assignment = model;
            Assignment.Exists = true;
        }

        public bool CanWrite {
            get { return _canWrite; }
            // CanWriteChanged is raised only on a real change, so repeated HasErrors notifications
            // with the same result stay silent.
            private set { if (_canWrite != value) { _canWrite = value; OnCanWriteChanged(_canWrite); } }
        }
        public event EventHandler<CanWriteEventArgs> CanWriteChanged;
        private void OnCanWriteChanged(bool canWrite)
        {
            if (CanWriteChanged != null) {
                CanWriteChanged(this, new CanWriteEventArgs(canWrite));
            }
        }

        public G1TagContents TagForWriting
        {
            get { return (CanWrite) ? G1PersonnelMapper.ToTagContents(Assignment) : null; }
        }

        public string Header
        {
            get { return (_isNew) ? AlphaControl.Properties.Resources.G1PersonnelTagCreate : AlphaControl.Properties.Resources.G1PersonnelTagEdit; }
        }

        protected override void OnActivate(){
            base.OnActivate();
            _messenger.Subscribe(this);
        }

        protected override void OnDeactivate(bool close)
        {
            base.OnDeactivate(close);
            _messenger.Unsubscribe(this);
        }

        public IG1ResourceAssignmentTagsViewModelParent ResourceAssignmentMainViewModel { get; private set; }

        public void Save()
        {            
            bool wasSuccessfulSave;
            using (var repo = this.NewDatabaseRepository<G1ResourceAssignment>())
            {
                // Looks up the row by the original's ID, not the clone's. An existing row is
                // updated from the edited values; if none is found, a new one is inserted.
                var itemFromDatabase = repo.FirstOrDefault(t => t.ID == _original.ID);
                if (itemFromDatabase != null)
                {
                    var itemForDatabase = G1PersonnelMapper.ToDatabase(Assignment, itemFromDatabase);
                    repo.Update(itemForDatabase);
                }
                else
                {
                    var itemForDatabase = G1PersonnelMapper.ToDatabase(Assignment);
                    repo.Insert(itemForDatabase);
                }
                // Success means at least one row was written. With zero, nothing is copied back
                // and the view stays open.
                wasSuccessfulSave = repo.SaveChanges() >= 1;
            }
            if (wasSuccessfulSave)
            {
                // Copies the edits into the caller's instance before going back, so whoever holds
                // the original sees the saved values.
                G1PersonnelMapper.Copy(_original, Assignment);
                ResourceAssignmentMainViewModel.Back();
            }
        }

        public void ResetToDefaults()
        {
            // Discards edits by re-cloning the original; the setter then recomputes CanWrite for
            // the fresh copy.
            Assignment = G1PersonnelMapper.Clone(_original);
            NotifyOfPropertyChange(()=>Assignment);
        }
    }
}
