/*
 * Edit view model for a personnel record on a G1 personnel tag that edits a clone, so the original
 * is kept apart until a save succeeds. The clone's HasErrors changes drive CanWrite, which raises
 * CanWriteChanged only when it flips. TagForWriting maps the clone only while writing is allowed.
 * Save stores the clone in the G1Personnel table, updating the row that has the original's ID or
 * inserting a new one, then copies it back and asks the parent to go back.
 */
namespace Elronex.AlphaControl.Application.ViewModels.TagWriter.G1Tag.PersonnelTags
{
    using System;
    using System.Linq;
    using Elronex.AlphaControl.Domain.Mapper;
    using Elronex.AlphaControl.Domain.Models.G1TagModels;
    using Elronex.AlphaService.Database;
    using Elronex.Device.G1.TagWriter.Messages;
    using Caliburn.Micro;
    using Properties;

    public class PersonnelTagEditViewModel : ViewModelBase, IG1PersonnelTagViewModel, IG1TagDetailsViewModel
    {
        private readonly PersonnelModel _original;
        private readonly bool _isNew;
        private readonly IEventAggregator _messenger;
        
        private PersonnelModel _personnel;
        private bool _canWrite;

        public PersonnelModel Personnel
        {
            get => _personnel;
            private set
            {
                _personnel = value;
                // The handler is attached before the first CanWrite is computed, so every later
                // HasErrors change on this clone updates CanWrite.
                _personnel.PropertyChanged += (sender, args) =>
                {
                    if (args.PropertyName.Equals("HasErrors"))
                    {
                        CanWrite = !Personnel.HasErrors;
                    }
                };
                CanWrite = !Personnel.HasErrors;
            }
        }

        /// <summary>
        /// Chooses the create or edit title from the isNew flag given at construction.
        /// </summary>
        public string Header => _isNew ? Resources.G1PersonnelTagCreate : Resources.G1PersonnelTagEdit;

        public PersonnelTagEditViewModel(PersonnelModel personnel, 
            bool isNew,
            IEventAggregator messenger,
            IG1PersonnelTagsViewModelParent parent)
        {
            _messenger = messenger;
            PersonnelMainViewModel = parent;
            _original = personnel;
            Personnel = _original.Clone();
            _isNew = isNew;
        }

        protected override void OnActivate()
        {
            base.OnActivate();
            _messenger.Subscribe(this);
        }

        protected override void OnDeactivate(bool close)
        {
            base.OnDeactivate(close);
            _messenger.Unsubscribe(this);
        }

        public IG1PersonnelTagsViewModelParent PersonnelMainViewModel { get; private set; }

        public void Save()
        {
            bool success;
            using (var db = NewDatabaseRepository<G1Personnel>())
            {
                // The lookup uses the original's ID. A new record with no matching row takes the
                // insert branch.
                var existingPersonnel = db.FirstOrDefault(t => t.ID == _original.ID);
                if (existingPersonnel != null)
                {
                    var upd = Personnel.ToDatabase(existingPersonnel);

                    db.Update(upd);
                }
                else
                {
                    var udp = Personnel.ToDatabase();

                    db.Insert(udp);
                }

                // At least one affected row counts as success. Otherwise the original keeps its
                // old values and the view does not go back.
                success = db.SaveChanges() >= 1;
            }

            if (success)
            {
                _original.Copy(Personnel);
                PersonnelMainViewModel.Back();
            }
        }

        public void ResetToDefaults()
        {
            // Discards edits by cloning the original again. The setter hooks the new clone and
            // recomputes CanWrite.
            Personnel = _original.Clone();
            NotifyOfPropertyChange(() => Personnel);
        }

        public bool CanWrite
        {
            get => _canWrite;
            private set
            {
                if (_canWrite != value)
                {
                    _canWrite = value;
                    OnCanWriteChanged(_canWrite);
                }
            }
        }

        public event EventHandler<CanWriteEventArgs> CanWriteChanged;
        private void OnCanWriteChanged(bool canWrite)
        {
            if (CanWriteChanged != null)
            {
                CanWriteChanged(this, new CanWriteEventArgs(canWrite));
            }
        }

        public G1TagContents TagForWriting
        {
            get 
            {
                if (CanWrite)
                    return _personnel.ToTagContents();
                return null;
            }
        }
    }
}
