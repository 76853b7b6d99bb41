/*
 * Edit view model for a G1 config tag that works on a clone of the model it was given, so edits
 * are kept apart from the original until a save succeeds. Validation changes on the clone drive
 * CanWrite, and CanSave changes re-raise CanWriteChanged so listeners can query again. Save writes
 * the clone to the G1SystemConfig table, updating the row with the original's ID or inserting a
 * new one. It then copies the clone back into the original and asks the parent to go back.
 * ResetToDefaults discards edits by cloning the original again.
 */
namespace Elronex.AlphaControl.Application.ViewModels.TagWriter.G1Tag.ConfigTags
{
    using Caliburn.Micro;
    using Domain.Mapper;
    using Domain.Models.G1TagModels;
    using Elronex.AlphaService.Database;
    using Elronex.Device.G1.TagWriter.Messages;
    using Properties;
    using System;
    using System.Linq;

    public class ConfigTagEditViewModel : ViewModelBase, IG1ConfigTagViewModel, IG1TagDetailsViewModel
    {
        private readonly G1ConfigModel _original;
        private readonly bool _isNew;
        private readonly IEventAggregator _messenger;
        private G1ConfigModel _config;
        private bool _canWrite;

        public G1ConfigModel Config
        {
            get => _config;
            private set
            {
                _config = value;
                _config.PropertyChanged += (sender, args) =>
                {
                    if (args.PropertyName.Equals("HasErrors"))
                    {
                        CanWrite = !Config.HasErrors;
                        return;
                    }

                    if (args.PropertyName.Equals("CanSave"))
                    {
                        // CanWrite itself has not changed here, so the event is raised directly
                        // with its current value to tell listeners that CanSave may have changed.
                        OnCanWriteChanged(CanWrite);
                    }
                };
                CanWrite = !Config.HasErrors;
            }
        }

        public string Header => _isNew ? Resources.G1PersonnelTagCreate : Resources.G1PersonnelTagEdit;

        public ConfigTagEditViewModel(G1ConfigModel config,
            bool isNew,
            IEventAggregator messenger,
            IG1ConfigTagsViewModelParent parent) 
        {
            _messenger = messenger;
            ConfigParentViewModel = parent;
            _original = config;
            // Config gets a clone, and the original is only updated by Save through Copy.
            Config = _original.Clone();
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

        public IG1ConfigTagsViewModelParent ConfigParentViewModel { get; private set; }

        public void Save()
        {
            bool success; 
            using (var db = NewDatabaseRepository<G1SystemConfig>())
            {
                // The lookup uses the original's ID, not the clone's. Finding no row means the
                // record is new, and it is inserted.
                var existingConfig = db.FirstOrDefault(t => t.ID == _original.ID);
                if (existingConfig != null)
                {
                    var upd = Config.ToDatabase(existingConfig);

                    db.Update(upd);
                }
                else
                {
                    var udp = Config.ToDatabase();

                    db.Insert(udp);
                }

                // Success means at least one row was written. On zero rows the original is left as
                // it was and the view stays open.
                success = db.SaveChanges() >= 1;
			}

            if (success)
            {
                _original.Copy(Config);
                ConfigParentViewModel.Back();
            }
        }

        public void ResetToDefaults()
        {
            // Replaces the working copy with a fresh clone. The setter hooks validation on it and
            // recomputes CanWrite, and the notification refreshes bindings.
            Config = _original.Clone();
            NotifyOfPropertyChange(() => Config);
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

        public bool CanSave => Config.CanSave;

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
                    return Config.ToTagContents();
                return null;
            }
        }
    }
}
