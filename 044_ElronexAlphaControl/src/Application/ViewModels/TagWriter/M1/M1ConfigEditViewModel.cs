/*
 * Edits or creates one M1 config. The constructor keeps the passed model as _original and puts the
 * result of M1ConfigMapper.Clone(_original) in Config. The Config setter hooks the model's
 * PropertyChanged: HasErrors changes recompute CanWrite, and CanSave changes are forwarded to the
 * parent through CanWriteChanged. Save updates the database row whose ID matches _original, or
 * inserts one if there is none. Only when at least one change is stored does it call Copy and ask
 * the parent to go back. The culture message subscription lasts only while the screen is active,
 * so Header is re-read on a language change.
 */
namespace Elronex.AlphaControl.Application.ViewModels.TagWriter.M1
{
    using System;
    using System.Linq;
    using Caliburn.Micro;
    using Elronex.AlphaControl.Application.Messages;
    using Elronex.AlphaControl.Domain.Mapper;
    using Elronex.AlphaControl.Domain.Models;
    using Elronex.AlphaService.Database;
    using Elronex.Library;

    /// <summary>
    /// Edit or create new config.
    /// </summary>
    public class M1ConfigEditViewModel : ViewModelBase, IM1ConfigViewModel, IM1ConfigDetailsViewModel, IHandle<CultureChangeMessage>
    {
        /// <summary>
        /// The caller's model; its ID picks the database row in Save, and ResetToDefaults clones it
        /// again.
        /// </summary>
        private readonly M1ConfigModel _original = null;
        /// <summary>
        /// Only chooses the header text; Save decides between insert and update by looking up the
        /// row, not by this flag.
        /// </summary>
        private readonly bool _isNew = false;
        private bool _canWrite;
        private readonly IEventAggregator _messenger = null;
        private M1ConfigModel _config;

        public M1ConfigModel Config
        {
            get
            {
                return _config;
            }
            private set
            {
                _config = value;
                // Every assignment adds a handler to the newly assigned model. Only the HasErrors
                // and CanSave property names are acted on; other names are ignored.
                _config.PropertyChanged += (sender, args) =>
                                            {
                                                if (args.PropertyName.Equals("HasErrors"))
                                                {
                                                    CanWrite = !Config.HasErrors;
                                                }
                                                else if (args.PropertyName.Equals("CanSave"))
                                                {
                                                    OnCanWriteChanged(_config.CanSave);
                                                }
                                            };

                // Syncs CanWrite with the model's current state at once. During construction no
                // one has subscribed yet, so the event reaches no listener; the parent reads
                // CanWrite after it activates this item.
                CanWrite = !Config.HasErrors;
            }
        }

        public string Header
        {
            get
            {
                // Read again when a culture change arrives, so the text follows the current
                // resource culture.
                return _isNew ? Properties.Resources.M1ConfigCreate : Properties.Resources.M1ConfigEdit;
            }
        }

        /// <summary>
        /// Edit Config
        /// </summary>
        /// <param name="config">The config.</param>
        /// <param name="messenger">The messenger.</param>
        public M1ConfigEditViewModel(M1ConfigModel config, bool isNew, IEventAggregator messenger, IM1ConfigViewModelParent parent)
        {
            _messenger = messenger;
            ConfigParentViewModel = parent;
            _original = config;
            // Assigned through the property so the change handler is attached; _original must
            // already be set because Clone reads it.
            Config = M1ConfigMapper.Clone(_original);
            _isNew = isNew;
        }

        /// <summary>
        /// Called when the screen is activated.
        /// </summary>
        protected override void OnActivate()
        {
            base.OnActivate();
            // Subscribing on activation and unsubscribing on deactivation keeps hidden edit
            // screens from reacting to culture messages.
            _messenger.Subscribe(this);
        }

        /// <summary>
        /// Called when the screen is deactivated.
        /// </summary>
        /// <param name="close">Inidicates whether or not this instance is being closed.</param>
        protected override void OnDeactivate(bool close)
        {
            base.OnDeactivate(close);
            _messenger.Unsubscribe(this);
        }

        /// <summary>
        /// Configuration that the parent view model would like to switch to.
        /// </summary>
        public IM1ConfigViewModelParent ConfigParentViewModel { get; private set; }

        /// <summary>
        /// Saves this instance.
        /// </summary>
        public void Save()
        {
            bool result;
            using (var repository = ServiceLocator.Instance.Resolve<IDatabaseRepositoryFactory>().CreateDatabaseRepository<M1SystemConfig>(true, true, true))
            {
                // A config created from a fresh entity can still match an existing row here;
                // whatever the lookup finds decides between update and insert.
                var found = repository.FirstOrDefault(t => t.ID == _original.ID);
                if (found != null)
                {
                    // Maps the edited values onto the entity the repository returned, so Update
                    // works on that loaded row.
                    var dbModel = M1ConfigMapper.ToDatabase(Config, found);
                    repository.Update(dbModel);
                }
                else
                {
                    var dbModel = M1ConfigMapper.ToDatabase(Config);
                    repository.Insert(dbModel);
                }

                // SaveChanges returning 0 leaves result false: nothing is copied and the view
                // stays open. For example, an update that changes nothing stored keeps the user on
                // this screen.
                result = repository.SaveChanges() >= 1;
            }

            if (result)
            {
                // Runs only after a successful save. Back then closes this view in the parent,
                // which activates the previous item.
                M1ConfigMapper.Copy(_original, Config);
                ConfigParentViewModel.Back();
            }
        }
        public void ResetToDefaults()
        {
            // Throws away edits by cloning _original again. The setter recomputes CanWrite and
            // hooks the new model; the notification makes bindings re-read Config.
            Config = M1ConfigMapper.Clone(_original);

            NotifyOfPropertyChange(() => Config);
        }

        public void CreateNew()
        {
            throw new NotSupportedException();
        }

        public void Edit()
        {
            throw new NotSupportedException();
        }

        #region Message Handlers

        public void Handle(CultureChangeMessage message)
        {
            Logger.Trace("Handling message \"{0}\": {1}", message.GetType(), message.Change);

            // Other change kinds are only logged.
            if (message.Change == CultureChangeMessage.ChangeType.Changed)
            {
                NotifyOfPropertyChange(() => Header);
            }
        }

        #endregion Message Handlers

        #region Mediator Properties

        public bool CanWrite
        {
            get
            {
                return _canWrite;
            }

            private set
            {
                // The event is raised only on a real transition. For example, setting true while
                // already true does nothing.
                if (_canWrite != value)
                {
                    _canWrite = value;
                    OnCanWriteChanged(_canWrite);
                }
            }
        }

        #endregion Mediator Properties

        #region ViewModel Toolbar Properties

        public bool CanSave
        {
            get
            {
                // Read straight from the model on each call; the parent re-reads it when
                // CanWriteChanged fires.
                return Config.CanSave;
            }
        }

        public bool CanAdd
        {
            get
            {
                return false;
            }
        }

        public bool CanEdit
        {
            get
            {
                return false;
            }
        }

        public bool CanReset
        {
            get
            {
                // Reset is always offered because it only restores the copy taken from _original.
                return true;
            }
        }

        /// <summary>
        /// Event to notify parent view model that canwrite has changed.
        /// </summary>
        public event EventHandler<CanWriteEventArgs> CanWriteChanged;

        #endregion ViewModel Toolbar Properties

        #region Event Invoking

        private void OnCanWriteChanged(bool canWrite)
        {
            if (CanWriteChanged != null)
            {
                CanWriteChanged(this, new CanWriteEventArgs(canWrite));
            }
        }

        #endregion Event Invoking
    }
}
