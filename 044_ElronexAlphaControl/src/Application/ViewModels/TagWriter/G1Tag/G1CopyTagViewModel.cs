/*
 * Runs a copy wizard whose pages live in Items: a first page, then write and finished pages that
 * are added when the view attaches. ReadTag asks the device for a read and stores the returned tag
 * contents, and it advances a page once contents arrive. WriteTag writes those stored contents
 * back and hands Next over as the completion step. _tagContents is the state the pages share;
 * attaching the view and First both clear it. The standard CRUD actions are off, no tag is ever
 * claimed for display, and device-state changes are passed on to the active page.
 */
using System.ComponentModel.Composition;
using System.Linq.Expressions;
using Caliburn.Micro;
using Elronex.Device.G1.TagWriter.Messages;
using System.Linq;

namespace Elronex.AlphaControl.Application.ViewModels.TagWriter.G1Tag
{
    [Export(typeof(IG1TagSubViewModel))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class G1CopyTagViewModel : G1TagViewModelBase<ICopyTagViewModel>, ICopyTagParentViewModel
    {
        /// <summary>
        /// Holds the value behind CanRead, which is set from outside and raised on every set.
        /// </summary>
        private bool _canRead;
        /// <summary>
        /// Contents of the source tag, or null until a read returns contents. HasTagData and
        /// WriteTag depend on it.
        /// </summary>
        private G1TagContents _tagContents;

        #region Constructor

        [ImportingConstructor]
        public G1CopyTagViewModel(IG1TagsViewModelFactory viewModelFactory, IEventAggregator messenger)
            : base(viewModelFactory, messenger)
        {
            ListIndex = 6;
        }
        #endregion Constructor

        protected override ICopyTagViewModel CreateInitialView()
        {
            return ViewModelFactory.CreateCopyTagViewModel(this);
        }

        #region Properties

        /// <summary>
        /// The header follows the active page, which is why ChangeActiveItem raises Header after
        /// every page change.
        /// </summary>
        public override string Header => ActiveItem != null ? ActiveItem.Header : Name;

        public override string Name => Properties.Resources.G1CopyTagName;

        #region CRUD

        public override bool CanAdd => false;

        public override bool CanReset => false;

        public override bool CanSave => false;

        public override bool CanEdit => false;

        /// <summary>
        /// The generic write action stays off; copying writes only through WriteTag.
        /// </summary>
        public override bool CanWrite => false;

        #endregion

        public bool HasTagData => _tagContents != null;

        #endregion

        #region Actions

        public void ReadTag()
        {
            // A null response changes nothing. A response with null contents clears any stored
            // contents but stays on the current page.
            this.RequestARead(response =>
            {
                if (response == null)
                {
                    return;
                }
                _tagContents = response.tagContents;
                if (_tagContents != null)
                {
                    Next();
                }
            });
        }

        public void WriteTag()
        {
            if (_tagContents == null)
            {
                return;
            }
            // Next is passed as the callback so the wizard can move on from the write page.
            RequestToWrite(_tagContents, Next);
        }

        #endregion

        #region CRUD (Ignored)

        public override bool AllowsSave => false;
        public override void Reset()
        {
        }

        public bool CanRead
        {
            get { return _canRead; }
            set
            {
                _canRead = value;
                NotifyOfPropertyChange(() => CanRead);
            }
        }

        /// <summary>
        /// Example: with read, write and finished pages, this is true on the write or finished page
        /// and false on the first page or when nothing is active.
        /// </summary>
        public override bool CanGoBack => (Items.Count > 0) && (ActiveItem != null) && (ActiveItem != Items[0]);

        public override void Add()
        {
        }
        public override void Save()
        {
        }
        public override void Edit()
        {
        }

        #endregion

        protected override void OnViewAttached(object view, object context)
        {
            // Stored contents are cleared before the base runs, so every newly attached view
            // starts with nothing read.
            _tagContents = null;
            base.OnViewAttached(view, context);
            // The two later pages are added only when at most one page exists, so attaching again
            // does not add them twice. OnDeactivate clears Items, so they are built again next
            // time.
            if (Items.Count <= 1)
            {
                Items.Add(ViewModelFactory.CreateCopyTagWriteViewModel(this));
                Items.Add(ViewModelFactory.CreateCopyTagFinishedViewModel(this));
            }

            // Attaching always restarts the wizard on the first page.
            ActiveItem = Items[0];
        }
        protected override void OnDeactivate(bool close)
        {
            base.OnDeactivate(close);

            // Emptying Items lets OnViewAttached build the pages again on the next attach.
            Items.Clear();

            if (ActiveItem != null) DeactivateItem(ActiveItem, true);
        }

        protected override void ChangeActiveItem(ICopyTagViewModel newItem, bool closePrevious)
        {
            if (newItem != null ){ 
                // Each incoming page gets the factory and the last known device state before the
                // base activates it, so it can show the right state without waiting for the next
                // change.
                newItem.ViewModelFactory = ViewModelFactory;
                newItem.DeviceStateChanged(_state);}
            base.ChangeActiveItem(newItem, closePrevious);
            NotifyOfPropertyChange(() => Header);
        }

        public override bool CanDisplayTag(G1TagContents contents, bool forceDisplay)
        {
            // The copy flow never claims a tag for display, whatever forceDisplay is.
            return false;
        }

        public override void DisplayTag(G1TagContents contents)
        {
        }

        #region Actions

        public void First()
        {
            // Returning to the start drops the read contents, so a new copy must read again.
            _tagContents = null;
            ActiveItem = Items[0];
        }

        public override bool Back()
        {
            if (CanGoBack)
            {
                // After moving back one page, every action flag is raised again so the bound
                // buttons refresh.
                Prior();
                NotifyOfPropertyChange(() => CanGoBack);
                NotifyOfPropertyChange(() => CanAdd);
                NotifyOfPropertyChange(() => CanReset);
                NotifyOfPropertyChange(() => CanWrite);
                NotifyOfPropertyChange(() => CanSave);
                NotifyOfPropertyChange(() => AllowsSave);
                NotifyOfPropertyChange(() => CanEdit);
                return true;
            }
            else
            {
                return false;
            }
        }

        public void Next()
        {
            // If ActiveItem is not in Items, IndexOf gives -1 and Next moves to Items[0]. On the
            // last page (index 2 of 3) nothing changes.
            var index = Items.IndexOf(ActiveItem);
            if (index < Items.Count - 1)
            {
                ActiveItem = Items[index + 1];
            }
        }

        public void Prior()
        {
            // On the first page, or when ActiveItem is not in Items (index 0 or -1), nothing
            // changes.
            var index = Items.IndexOf(ActiveItem);
            if (index > 0)
            {
                ActiveItem = Items[index - 1];
            }
        }

        #endregion Actions

        public override void OnTagWriterStateChanged(G1TagWriterStateChanged.DeviceState state)
        {
            base.OnTagWriterStateChanged(state);
            // The base handles the state first, then the active page, if any, is told about it.
            ActiveItem?.DeviceStateChanged(state);
        }
    }
}
