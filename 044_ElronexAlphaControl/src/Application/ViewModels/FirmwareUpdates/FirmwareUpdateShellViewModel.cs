/*
 * Hosts the firmware-update wizard as a shell with two children: the updater screen first and the
 * version-selection screen second. The constructor builds one firmware manager from the stored
 * settings and hands it to both children, then wires each child back to this shell as navigator
 * and edit shell. On activation a background worker reads the local package list and picks the
 * highest version. That package becomes SelectedUpdate and the updater is shown; if none is found,
 * the version-selection screen is shown instead. The selected update lives here and the children
 * read and write it through the navigator interface.
 */
using System.Linq;
using Caliburn.Micro;
using Lib.FirmwareDownloads;
using Elronex.AlphaControl.Application.Coroutines;
using Elronex.AlphaControl.Application.Messages;
using Elronex.AlphaControl.Domain.Scba;
using Elronex.AlphaControl.Domain.Settings;
using Elronex.AlphaControl.Properties;
using Elronex.AlphaService.G1.Bt;
using Elronex.Library;
using Elronex.Library.Extensions;
using Elronex.Library.Settings;
using System.ComponentModel;


namespace Elronex.AlphaControl.Application.ViewModels.FirmwareUpdates
{
    public class FirmwareUpdateShellViewModel : EditChildViewModelBase, IEditShell, IFirmwareUpdateShellNavigator
    {
        private G1BluetoothModuleManager _configManager;
        private readonly IFirmwareManager _firmwareManager;
        
        private FirmwarePackageModel _selectedUpdate;

        public FirmwareUpdateShellViewModel(IServiceLocator serviceLocator) : base(serviceLocator)
        {
            EditShell = this;

            // Standard FirmwareManager
            var firmwareSettings = serviceLocator.Resolve<ISettings>().Read(new G1FirmwareUpdateSettings());
            // The package id, server path and storage path all come from the
            // G1FirmwareUpdateSettings record read just above.
            _firmwareManager = FirmwareManagerFactory.GetManager(firmwareSettings.FirmwarePackageId, firmwareSettings.ServerPath, firmwareSettings.GetFullStoragePath());

            // Add order matters: the updater becomes Items[0], which CanNavigateHome and the
            // initial ActivateItem rely on.
            Items.Add(new FirmwareUpdaterViewModel(serviceLocator, _firmwareManager, new G1BluetoothHelperFactory(_serviceLocator) , Messenger));
            Items.Add(new FirmwareUpdateSelectVersionViewModel(serviceLocator, _firmwareManager));
            
            Items.OfType<INavigationChild>().ForEach(item => item.Navigator = this);
            Items.OfType<IEditChild>().ForEach(item => item.EditShell = this);

            ActivateItem(Items[0]);
        }

        // IEditShell
        public object EditViewModel { get { return ActiveItem; } }
        /// <summary>
        /// True when the updater is active, when nothing is selected, or when there is no active
        /// item or child. From the version-selection screen with an update chosen it is false, so
        /// NavigateBack steps back instead of leaving the wizard.
        /// </summary>
        public bool CanNavigateHome
        {
            get
            {
                return ActiveItem == null || Items.IsEmpty() || ActiveItem == Items[0] || SelectedUpdate == null;
            }
        }
        public FirmwarePackageModel SelectedUpdate
        {
            get { return _selectedUpdate; }
            set
            {
                if (_selectedUpdate == value) return; // No change

                _selectedUpdate = value;
                // The package's texts are switched to the current thread culture each time a new
                // non-null update is assigned; assigning the same reference again skips this and
                // the notification.
                if (_selectedUpdate != null)
                    _selectedUpdate.FirmwarePackage.SwitchCulture(System.Threading.Thread.CurrentThread
                        .CurrentCulture);
                NotifyOfPropertyChange(() => SelectedUpdate);
            }
        }

        public void NavigateBack()
        {
            if (CanNavigateHome)
            {
                // Cancel publishes GoBackMessage, which leaves the wizard entirely rather than
                // moving between children.
                Cancel();
                return;
            }
            Back(null);
        }

        public override void ActivateItem(object item)
        {
            base.ActivateItem(item);
            var screen = ActiveItem as Screen;
            // The shell title follows the active child, or becomes empty when the child is not a
            // Screen; CanNavigateHome depends on ActiveItem, so it is re-raised after each switch.
            DisplayName = screen == null ? string.Empty : screen.DisplayName;
            NotifyOfPropertyChange(() => CanNavigateHome);
        }

        protected override void OnActivate()
        {
            base.OnActivate();
            // The module manager is created lazily because OnDeactivate disposes it and clears the
            // field, so a later activation builds a fresh one.
            if (_configManager == null)
            {
                _configManager = new G1BluetoothModuleManager(Library.ServiceLocator.Instance.Resolve<IG1ServiceBusFactory>());
            }

            var bgw = new BackgroundWorker();
            bgw.DoWork += (sender, args) =>
                {
                    var packages = _firmwareManager.GetLocalFirmwareList();
                    if (packages != null)
                    {
                        var firmwarePackages = packages as IFirmwarePackage[] ?? packages.ToArray();
                        // The scan starts from the last entry and replaces it only on a strictly
                        // greater version. For versions [3, 2, 3] the last 3 is kept. An empty
                        // list gives null, the loop does not run, and null is returned.
                        var latest = firmwarePackages.Any() ? firmwarePackages.Last() : null;
                        foreach (var package in firmwarePackages)
                        {
                            if (package.Version > latest.Version)
                                latest = package;
                        }
                        args.Result = latest;
                    }
                    else args.Result = null;
                };
                bgw.RunWorkerCompleted += (sender, args) =>
                    {
                        try
                        {
                            if (args.Error != null)
                            {
                                // This is OK - no firmware available
                                ShowSelectFirmwareVersion();
                                return;
                            }
                            var package = args.Result as IFirmwarePackage;
                            if (package == null)
                            {
                                // This is OK - no firmware available
                                ShowSelectFirmwareVersion();
                                return;
                            }

                            SelectFirmwarePackage(package);
                        }
                        finally
                        {
                            // The overlay shown before RunWorkerAsync is hidden here in finally,
                            // so it clears on every completion path, including an exception from
                            // the selection code.
                            Messenger.Publish(new ShellOverlayHideMessage(ShellOverlay.Content));
                        }
                    };
            Messenger.Publish(new ShellOverlayShowMessage(ShellOverlay.Content));
            bgw.RunWorkerAsync();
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
            // Activates the selection screen only when it is not already active, so repeated calls
            // do not re-activate it.
            if (!(ActiveItem is FirmwareUpdateSelectVersionViewModel))
            {
                ActivateItem(Items.FirstOfTypeOrNull<FirmwareUpdateSelectVersionViewModel>());
            }
        }

        public void SelectFirmwarePackage(IFirmwarePackage package)
        {
            var firmwareUpdaterViewModel = Items.FirstOfTypeOrNull<FirmwareUpdaterViewModel>();
            // Without an updater child the package is not selected at all and the active screen
            // stays unchanged.
            if (firmwareUpdaterViewModel == null) return;

            SelectedUpdate = new FirmwarePackageModel { FirmwarePackage = package };

            if (ActiveItem != firmwareUpdaterViewModel)
            {
                ActivateItem(firmwareUpdaterViewModel);
            }
        }
    }
    
}
