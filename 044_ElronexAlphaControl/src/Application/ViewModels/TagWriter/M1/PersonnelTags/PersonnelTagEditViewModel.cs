/*
 * Edits a cloned personnel tag model, so the caller's instance stays unchanged until a save
 * succeeds. Save updates the database record that has the original's ID, or inserts one when none
 * exists. When at least one change is written, it copies the edited values back into the original
 * and steps back in the parent. CanWrite needs a CodeSl2 or supported tag and an error-free model,
 * and it is recomputed on tag state changes and on HasErrors changes. Culture change messages are
 * received only while the view is active and refresh the header.
 */
using System.Linq;
using Caliburn.Micro;
using Elronex.AlphaControl.Application.Messages;
using Elronex.AlphaControl.Domain.Mapper;
using Elronex.AlphaControl.Domain.Models;
using Elronex.AlphaControl.Properties;
using Elronex.AlphaService.Database;
using Elronex.Device.SLS.TagWriter.Messages;
using Tag.MultiIsoInterface.Tag;

namespace Elronex.AlphaControl.Application.ViewModels.TagWriter.M1.PersonnelTags
{
    public class PersonnelTagEditViewModel : PersonnelTagViewModelBase, IHandle<CultureChangeMessage>
    {
        /// <summary>
        /// The caller's instance; it is written only by Save after a successful database write.
        /// </summary>
        private readonly M1PersonnelTagModel _original;
        private readonly bool _isNew;
        private readonly IEventAggregator _messenger;
        private M1PersonnelTagModel _personnel;

        public M1PersonnelTagModel Personnel
        {
            get { return _personnel; }
            // Every assigned model gets its own HasErrors handler. ResetToDefaults assigns a fresh
            // clone, so the handler follows the model that is currently shown.
            private set
            {
                _personnel = value;
                _personnel.PropertyChanged += (sender, args) =>
                    {
                        if (args.PropertyName.Equals("HasErrors"))
                        {
                            CanWrite = _transponderInfo != null && _transponderInfo.TransponderType == TransponderType.CodeSl2 && !Personnel.HasErrors;
                        }
                    };
                // Computed right away because the new model's HasErrors may differ from the
                // previous one's, and no change event fires for it on assignment.
                CanWrite = _transponderInfo != null && _transponderInfo.TransponderType == TransponderType.CodeSl2 && !Personnel.HasErrors;
            }
        }

        public override string Header
        {
            get
            {
                return !_isNew ? Resources.M1PersonnelTagEditHeader : Resources.M1PersonnelTagCreateHeader;
            }
        }

        public PersonnelTagEditViewModel(M1PersonnelTagModel personnel, bool isNew, IEventAggregator messenger, IPersonnelTagParentViewModel parent)
            : base(parent)
        {
            _messenger = messenger;
            _original = personnel;
            // Editing happens on a clone, so discarding the view leaves the original untouched.
            Personnel = M1PersonnelTagMapper.Clone(_original);
            _isNew = isNew;
        }

        protected override void OnActivate()
        {
            base.OnActivate();
            // Subscribed only while active, so inactive editors ignore culture changes.
            _messenger.Subscribe(this);
        }

        protected override void OnDeactivate(bool close)
        {
            base.OnDeactivate(close);
            _messenger.Unsubscribe(this);
        }

        public override bool CanResetToDefaults
        {
            get { return true; }
        }

        public override bool CanSave
        {
            get { return true; }
        }

        public override bool CanCreateNew
        {
            get { return false; }
        }

        public override void Save()
        {
            var success = false;
            using (var repository = new DatabaseRepository<M1PersonnelTag>(true, true, true))
            {
                // The lookup uses the original's ID. A model whose ID is not stored yet, such as a
                // newly created one, falls through to Insert.
                var record = repository.FirstOrDefault(t => t.ID == _original.ID);
                if (record != null)
                {
                    var updateRecord = M1PersonnelTagMapper.ToDatabase(Personnel, record);
                    repository.Update(updateRecord);
                }
                else
                {
                    var newRecord = M1PersonnelTagMapper.ToDatabase(Personnel);
                    repository.Insert(newRecord);
                }

                // SaveChanges returns the number of written entries; zero leaves the view open and
                // the original unchanged.
                success = repository.SaveChanges() >= 1;
            }

            if (success)
            {
                // The edits are copied into the original object the caller passed in, so the list
                // holding it shows the saved values.
                M1PersonnelTagMapper.Copy(_original, Personnel);
                PersonnelMainViewModel.Back();
            }
        }

        public override void ResetToDefaults()
        {
            // After a successful save the original already holds the saved values, so a reset
            // returns to the last saved state rather than the first loaded one.
            Personnel = M1PersonnelTagMapper.Clone(_original);
            NotifyOfPropertyChange(() => Personnel);
        }

        public override void CreateNew()
        {
        }

        public void Handle(CultureChangeMessage message)
        {
            Logger.Trace("Handling message \"{0}\": {1}", message.GetType(), message.Change);
            switch (message.Change)
            {
                case CultureChangeMessage.ChangeType.Changed:
                    NotifyOfPropertyChange(() => Header);
                    break;
            }
        }

        public override void OnTagWriterStateChanged(ITransponderInfo transponderInfo)
        {
            base.OnTagWriterStateChanged(transponderInfo);
            // Uses the base class's IsSupportedTagAttached instead of the explicit CodeSl2 check
            // used in the Personnel setter.
            CanWrite = IsSupportedTagAttached && !Personnel.HasErrors;
        }

        public override M1TagConfigurationWriteRequest TagForWriting
        {
            get
            {
                // Returns null while writing is not allowed, so no request is built without an
                // attached tag and a valid model.
                if (CanWrite)
                {
                    var request = new M1TagConfigurationWriteRequest
                    {
                        personnel = M1PersonnelTagMapper.ToTagContents(Personnel, true),
                        tag_id = _transponderInfo.SerialNumber
                    };
                    return request;
                }
                return null;
            }
        }
    }
}
