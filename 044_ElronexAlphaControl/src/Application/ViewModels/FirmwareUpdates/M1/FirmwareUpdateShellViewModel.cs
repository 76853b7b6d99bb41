/*
 * Hosts the M1 firmware update screens: the updater at Items[0] and the version selector. The
 * constructor reads M1FirmwareUpdateSettings and builds one firmware manager. It shares that
 * manager with both children and the LatestFirmwareFinder, then wires itself in as their navigator
 * and edit shell. Each activation creates the Bluetooth module manager if needed and starts the
 * latest-firmware search, and the search callbacks show and hide a content overlay. Deactivation
 * disposes the module manager. Selecting a package wraps it as SelectedUpdate and brings the
 * updater to the front.
 */
using System.Globalization;
using System.Linq;
using Caliburn.Micro;
using Elronex.AlphaControl.Application.Coroutines;
using Elronex.AlphaControl.Application.Messages;
using Elronex.AlphaControl.Domain.Settings;
using Elronex.AlphaControl.Infrastructure.M1.FirmwareUpdates;
using Elronex.AlphaControl.Properties;
using Elronex.AlphaService.M1.Bt;
using Elronex.Library.Extensions;
using Elronex.Library.Settings;
using IServiceLocator = Elronex.Library.IServiceLocator;

namespace Elronex.AlphaControl.Application.ViewModels.FirmwareUpdates.M1
{
    public class FirmwareUpdateShellViewModel : EditChildViewModelBase, IEditShell, IFirmwareUpdateShellNavigator, IFirmwareConsumer
    {
        private M1BluetoothModuleManager _configManager;

        public FirmwareUpdateShellViewModel(IServiceLocator serviceLocator)
            : base(serviceLocator)
        {
            // EditShell is set before the children are created so the shell refers to itself.
            EditShell = this;
            var settings = serviceLocator.Resolve<ISettings>().Read(new M1FirmwareUpdateSettings());
            var firmwareManager = FirmwareManagerFactory.GetManager(
                settings.FirmwarePackageId,
                settings.ServerPath,
                settings.GetFullStoragePath());
            Items.Add(new FirmwareUpdaterViewModel(serviceLocator, firmwareManager, new M1BluetoothHelperFactory(_serviceLocator), Messenger));
            Items.Add(new FirmwareUpdateSelectVersionViewModel(serviceLocator, firmwareManager));
            // Only children implementing these interfaces receive the navigator or shell
            // reference.
            Items.OfType<INavigationChild>().ForEach(item => item.Navigator = this);
            Items.OfType<IEditChild>().ForEach(item => item.EditShell = this);
            _latestFirmwareFinder = new LatestFirmwareFinder(firmwareManager, Logger, this);
            // CanNavigateHome and the SelectedUpdate setter both assume the updater is Items[0].
            ActivateItem(Items[0]);
        }

        public object EditViewModel
        {
            get { return ActiveItem; }
        }

        public bool CanNavigateHome
        {
            // For example, when the version selector is active and an update is selected, this is
            // false, so NavigateBack steps back with Back(null) instead of leaving through Cancel.
            get { return ActiveItem == null || Items.IsEmpty() || ActiveItem == Items[0] || SelectedUpdate == null; }
        }

        private FirmwarePackageModel _selectedUpdate;

        public FirmwarePackageModel SelectedUpdate
        {
            get { return _selectedUpdate; }
            set
            {
                // Assigning the same instance does nothing: no culture switch and no
                // notifications.
                if (_selectedUpdate != value)
                {
                    _selectedUpdate = value;
                    if (_selectedUpdate != null)
                    {
                        // The package is switched to the current culture before listeners are told
                        // about the new selection.
                        _selectedUpdate.FirmwarePackage.SwitchCulture(CultureInfo.CurrentCulture);
                    }
                    NotifyOfPropertyChange(() => SelectedUpdate);
                    (Items[0] as FirmwareUpdaterViewModel).NotifyOfPropertyChange("SelectedUpdate");
                }
            }
        }

        public void NavigateBack()
        {
            if (CanNavigateHome)
            {
                Cancel();
                return;
            }
            Back(null);
        }

        private readonly LatestFirmwareFinder _latestFirmwareFinder;

        public void FindLatestFirmwareStarted()
        {
            Messenger.Publish(new ShellOverlayShowMessage(ShellOverlay.Content));
        }

        public void FindLatestFirmwareDone()
        {
            Messenger.Publish(new ShellOverlayHideMessage(ShellOverlay.Content));
        }

        public override void ActivateItem(object item)
        {
            base.ActivateItem(item);
            var newItem = ActiveItem as Screen;
            // The shell's title mirrors the active screen; it is empty when the active item is not
            // a Screen.
            DisplayName = newItem == null ? string.Empty : newItem.DisplayName;
            // CanNavigateHome depends on ActiveItem, so it is re-raised after every switch.
            NotifyOfPropertyChange(() => CanNavigateHome);
        }

        protected override void OnActivate()
        {
            base.OnActivate();

            // The module manager is created lazily, only when the field is null.
            if (_configManager == null)
            {
                _configManager = new M1BluetoothModuleManager(Elronex.Library.ServiceLocator.Instance.Resolve<Elronex.AlphaControl.Domain.Scba.IM1ServiceBusFactory>());
            }

            // The search runs again on every activation, not just the first.
            _latestFirmwareFinder.FindLatesFirmware();
        }

        protected override void OnDeactivate(bool close)
        {
            base.OnDeactivate(close);
            TypeExtensions.SafeDispose(ref _configManager);
        }

        public void Cancel()
        {
            Messenger.Publish(new GoBackMessage());
        }

        public void Accept()
        {
        }

        public void ShowSelectFirmwareVersion()
        {
            Logger.Info("ShowSelectFirmwareVersion");
            // The activation is skipped when the selector is already showing.
            if (ActiveItem is FirmwareUpdateSelectVersionViewModel == false)
            {
                ActivateItem(Items.FirstOfTypeOrNull<FirmwareUpdateSelectVersionViewModel>());
            }
        }

        public void SelectFirmwarePackage(IFirmwarePackage package)
        {
            var updateVM = Items.FirstOfTypeOrNull<FirmwareUpdaterViewModel>();
            // Without an updater child, the package is ignored.
            if (updateVM == null)
            {
                return;
            }
            // A new wrapper is built on every call, so the setter always sees a different instance
            // and raises its notifications even for the same package.
            SelectedUpdate = new FirmwarePackageModel { FirmwarePackage = package };
            if (ActiveItem != updateVM)
            {
                ActivateItem(updateVM);
            }
        }
    }
}
