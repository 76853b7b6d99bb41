/*
 * Shows the erase tab. EraseTag sends a write request whose contents set only the tag type, to
 * RESERVED_TAG. Write availability comes from the active erase view, the other CRUD actions are
 * off, no tag is ever claimed for display, and device-state changes go on to the active view.
 */
using System.ComponentModel.Composition;
using System.Linq.Expressions;
using Caliburn.Micro;
using Elronex.Device.G1.TagWriter.Messages;

namespace Elronex.AlphaControl.Application.ViewModels.TagWriter.G1Tag
{
    [Export(typeof(IG1TagSubViewModel))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class G1EraseTagViewModel : G1TagViewModelBase<IEraseTagViewModel>, IEraseTagParentViewModel
    {
        private bool _canRead;

        #region Constructor

        [ImportingConstructor]
        public G1EraseTagViewModel(IG1TagsViewModelFactory viewModelFactory, IEventAggregator messenger)
            : base(viewModelFactory, messenger)
        {
            // ListIndex 7 sets this tab's position among the G1 tag tabs.
            ListIndex = 7;
        }

        #endregion Constructor

        protected override IEraseTagViewModel CreateInitialView()
        {
            return ViewModelFactory.CreateEraseTagViewModel(this);
        }

        #region Properties

        public override string Header => Properties.Resources.G1EraseTagName;
        public override string Name => Properties.Resources.G1EraseTagName;

        #region CRUD

        public override bool CanAdd => false;
        public override bool CanReset => false;
        public override bool CanSave => false;
        public override bool CanEdit => false;

        /// <summary>
        /// Write follows the active view; with no active view it is false.
        /// </summary>
        public override bool CanWrite => ActiveItem != null && ActiveItem.CanWrite;

        #endregion CRUD

        #endregion Properties

        #region Actions

        public void EraseTag()
        {
            // The new contents set nothing but tagType, and unlike the copy flow no completion
            // callback is passed.
            RequestToWrite(new G1TagContents{tagType = G1TagContents.TagType.RESERVED_TAG});

        }

        #endregion Actions

        #region CRUD (Ignored)

        public override bool AllowsSave => false;
        public override void Reset()
        {
        }
        /// <summary>
        /// Set from outside; each set raises the change so bindings update.
        /// </summary>
        public bool CanRead
        {
            get { return _canRead; }
            set
            {
                _canRead = value;
                NotifyOfPropertyChange(() => CanRead);
            }
        }
        public override void Add()
        {
        }
        public override void Save()
        {
        }
        public override void Edit()
        {
        }
        #endregion CRUD (Ignored)

        protected override void OnDeactivate(bool close)
        {
            base.OnDeactivate(close);
            // After the base deactivation, the active view is deactivated too and, with close
            // true, closed.
            if (ActiveItem != null) DeactivateItem(ActiveItem, true);
        }

        public override bool CanDisplayTag(G1TagContents contents, bool forceDisplay)
        {
            // The erase tab returns false for every tag.
            return false;
        }

        public override void DisplayTag(G1TagContents contents)
        {
        }

        public override void OnTagWriterStateChanged(G1TagWriterStateChanged.DeviceState state)
        {
            base.OnTagWriterStateChanged(state);
            // The active view, if any, gets each state after the base has handled it.
            ActiveItem?.DeviceStateChanged(state);
        }
    }
}
