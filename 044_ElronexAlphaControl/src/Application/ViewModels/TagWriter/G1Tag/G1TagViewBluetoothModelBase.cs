/*
 * Base for G1 tag tabs that work with Bluetooth. It turns off add, reset, save, edit and
 * AllowsSave, with empty handlers, and owns a G1BluetoothModuleManager while the tab is active.
 * The manager is created on activation from the G1 service bus factory in the global service
 * locator and disposed on deactivation, when the page list is cleared too. Device-state changes
 * reach the active child only if it implements the Bluetooth audio pairing tag interface.
 */
using Caliburn.Micro;
using Elronex.AlphaControl.Application.ViewModels.TagWriter.M1.BtConfigManager;
using Elronex.AlphaService.G1.Bt;
using Elronex.AlphaService.G1.Bt.Messages;
using Elronex.Library.Extensions;
using System.Linq.Expressions;

namespace Elronex.AlphaControl.Application.ViewModels.TagWriter.G1Tag
{
    public abstract class G1TagViewBluetoothModelBase<T> :
         G1TagViewModelBase<T>
        where T : class, IG1TagDetailsViewModel
    {
        private bool _canRead;
        /// <summary>
        /// Module manager for the current activation; created in OnActivate and disposed in
        /// OnDeactivate.
        /// </summary>
        private G1BluetoothModuleManager _configManager;

        #region Constructor

        protected G1TagViewBluetoothModelBase(IG1TagsViewModelFactory viewModelFactory, IEventAggregator messenger)
            : base(viewModelFactory, messenger)
        {
        }

        #endregion Constructor

        #region CRUD

        public override bool CanAdd => false;

        public override bool CanReset => false;

        public override bool CanSave => false;

        public override bool CanEdit => false;

        /// <summary>
        /// Public so that other objects can ask the tab to raise CanWrite again when their write
        /// conditions change.
        /// </summary>
        public void NotifyCanWrite()
        {
            NotifyOfPropertyChange(() => CanWrite);
        }
        #endregion CRUD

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

        /// <summary>
        /// False when Items is empty, when nothing is active, or when the first page is active.
        /// </summary>
        public override bool CanGoBack => (Items.Count > 0) && (ActiveItem != null) && (ActiveItem != Items[0]);

        protected override void OnActivate()
        {
            base.OnActivate();

            // The ?? reuses an existing manager, so activating again without deactivating does not
            // create a second one.
            _configManager = _configManager ?? new G1BluetoothModuleManager(Library.ServiceLocator.Instance.Resolve<Domain.Scba.IG1ServiceBusFactory>());
        }

        protected override void OnDeactivate(bool close)
        {
            base.OnDeactivate(close);

            // The field is passed by ref so the helper can act on the field itself, not just a
            // copy of its value.
            TypeExtensions.SafeDispose(ref _configManager);

            Items.Clear();

            if (ActiveItem != null) DeactivateItem(ActiveItem, true);
        }

        public override bool Back()
        {
            // Back only reports whether going back is possible and raises the action flags again;
            // it does not change ActiveItem here.
            if (CanGoBack)
            {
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

        public override void OnTagWriterStateChanged(Device.G1.TagWriter.Messages.G1TagWriterStateChanged.DeviceState state)
        {
            base.OnTagWriterStateChanged(state);

            // The as cast gives null for any other kind of child, and the null-conditional call
            // then skips it.
            var childViewModel = ActiveItem as IBluetooothAudioPairingTagViewModel;
            childViewModel?.DeviceStateChanged(state);
        }
    }

}
