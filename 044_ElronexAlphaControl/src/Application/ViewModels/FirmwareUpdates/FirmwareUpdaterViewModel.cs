/*
 * Lets the user choose Bluetooth target devices and a firmware package, then flashes the package
 * through a coroutine routine. Device discovery, the device list and the connected module are
 * delegated to a Bluetooth helper, which calls back through IBluetoothOwner. The selected package
 * is not stored here; it is read and written through the edit shell, so both wizard screens share
 * one selection. CanApplyFirmware combines three things: a package, at least one selected device
 * and a chosen reset timing. Remote checks and downloads run on BackgroundWorkers and show a
 * content overlay while busy.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using System.Security.AccessControl;
using System.Windows;
using System.Windows.Controls;
using Caliburn.Micro;
using Lib.FirmwareDownloads;
using Elronex.AlphaControl.Application.Coroutines;
using Elronex.AlphaControl.Application.Messages;
using Elronex.AlphaControl.Application.ViewModels.TagWriter.Bluetooth;
using Elronex.AlphaControl.Domain.AlphaService.RemoteDeviceServices;
using Elronex.AlphaControl.Domain.Models;
using Elronex.AlphaControl.Domain.Scba;
using Elronex.AlphaControl.Domain.Settings;
using Elronex.AlphaControl.Properties;
using Elronex.AlphaService.G1.Bt;
using Elronex.Library;
using Elronex.Library.Extensions;
using NLog;
using WorkerCompleted = System.ComponentModel.RunWorkerCompletedEventArgs;

namespace Elronex.AlphaControl.Application.ViewModels.FirmwareUpdates
{
    public class FirmwareUpdaterViewModel : EditChildViewModelBase, IFirmwareUpdateChildViewModel, IHandle<CultureChangeMessage>, IBluetoothOwner
    {
        /// <summary>
        /// Select rejects a selection that would make more than this many Bluetooth devices
        /// selected at once.
        /// </summary>
        private const int MaxBluetoothSelect = 4;
        private readonly IBluetoothHelper _bluetoothHelper;
        private readonly IEventAggregator _messenger;                
        private readonly IG1FirmwareServiceFactory _firmwareServiceFactory;
        private readonly IFirmwareManager _firmwareManager;
        private readonly IBluetoothHelperFactory _bluetoothHelperFactory;

        /// <summary>
        /// Each entry pairs a string with a timeout value and a flag; the first value equals
        /// DefaultResetTimeout.
        /// </summary>
        public static List<Tuple<string, int, bool>> ResetTimeoutList = new List<Tuple<string, int, bool>>()
        {
            new Tuple<string, int, bool>("G1BluetoothFirmwareResetTimeout6",4000,false),
            new Tuple<string, int, bool>("G1BluetoothFirmwareResetTimeout8",6500,true)
        };
        /// <summary>
        /// Static, and overwritten by every constructor, so it always points at the click method of
        /// the most recently constructed instance.
        /// </summary>
        public static RoutedEventHandler ResetTimeoutSelectClickHandler;

        const int DefaultResetTimeout = 4000;
        /// <summary>
        /// Static: the chosen timeout is shared by all instances and carries over from one instance
        /// to the next.
        /// </summary>
        private static int resetTimeout = DefaultResetTimeout;

        public FirmwareUpdaterViewModel(IServiceLocator serviceLocator, IFirmwareManager firmwareManager, IBluetoothHelperFactory bluetoothHelperFactory, IEventAggregator messenger) : base(serviceLocator)
        {
            DisplayName = Resources.G1FirmwareUpdateHeader;
            
            _firmwareManager = firmwareManager;
            var busFactory = serviceLocator.Resolve<IG1ServiceBusFactory>();
            _firmwareServiceFactory = new G1FirmwareServiceFactory(busFactory);            
            _messenger = messenger;
            _bluetoothHelperFactory = bluetoothHelperFactory;
            _bluetoothHelper = _bluetoothHelperFactory.GetBluetoothHelper(this, Logger, messenger);

            ResetTimeoutSelectClickHandler = ResetTimeoutSelectClick;
        }

        /// <summary>
        /// Only a RadioButton whose Tag is a boxed int is accepted; any other sender or tag is
        /// ignored and TimingSelected stays as it was.
        /// </summary>
        private void ResetTimeoutSelectClick(object sender, RoutedEventArgs e)
        {
            var radioButton = sender as RadioButton;
            if (radioButton == null) return;
            var value = radioButton.Tag as int?;
            if (!value.HasValue) return;
            
            ResetTimeout = value.Value;
            TimingSelected = true;
            // TimingSelected has no notification of its own, so the apply button's state is
            // refreshed explicitly here.
            NotifyOfPropertyChange(() => CanApplyFirmware);
        }
        
        public bool TimingDebug
        {
            get
            {
                return true;
            }
        }
        /// <summary>
        /// Starts false and is set only by the reset-timing click, so firmware cannot be applied
        /// until a timing has been chosen.
        /// </summary>
        public bool TimingSelected
        {
            get; set;
        }
        public bool TimingAdmin
        {
            get
            {
                return false;
            }
        }

        public int ResetTimeout {
            get { return resetTimeout; }
            // Non-positive values fall back to the default: 0 or -1 store 4000, while 6500 is
            // stored as given.
            set { if (value > 0)
                    resetTimeout = value;
                else
                {
                    resetTimeout = DefaultResetTimeout;
                }
            }
            }

        public BluetoothModuleModel ConnectedModule { get { return _bluetoothHelper.ConnectedModule; } }


        public IObservableCollection<BlockableDeviceModel> Devices { get { return _bluetoothHelper.Devices; } }        

        public bool HasDevices
        {
            get
            {
                return _bluetoothHelper.HasDevices;
            }
        }

        public FirmwarePackageModel SelectedUpdate
        {
            // Reads the shell's selection; the shell's own notification does not reach this
            // screen's bindings, so the setter raises both dependent properties here.
            get { return (EditShell as IFirmwareUpdateShellNavigator).SelectedUpdate; }
            set
            {

                (EditShell as IFirmwareUpdateShellNavigator).SelectedUpdate = value;
                NotifyOfPropertyChange(() => SelectedUpdate);
                NotifyOfPropertyChange(() => CanApplyFirmware);
            }
        }

        /// <summary>
        /// Re-evaluated only when something calls NotifyOfPropertyChange for it: selection changes,
        /// device toggles, timing clicks and activation.
        /// </summary>
        public bool CanApplyFirmware => SelectedUpdate != null && Devices.Any(i => i.IsSelected) && TimingSelected;

        public BluetoothDeviceModel SelectedDevice
        {
            get
            {
                return _bluetoothHelper.SelectedDevice;
            }

            set
            {
                _bluetoothHelper.SelectedDevice = value;
            }
        }
        public override void Dispose(bool disposing, ref bool disposed)
        {
            // Passes true here, whereas OnDeactivate passes false, so only final disposal uses
            // true.
            _bluetoothHelper.DisposeIncludingDeviceLocator(true);
            base.Dispose(disposing, ref disposed);          
        }

        public void StartLookingForADevice()
        {
            _bluetoothHelper.StartLookingForADevice();            
        }

        public void StopLookingForADevice()
        {
            _bluetoothHelper.StopLookingForADevice();            
        }

        /// <summary>
        /// Completed Delegate for BluetoothHelper
        /// </summary>
        public void SearchCompleted()
        {
        }

        public void FindBluetoothDevices()
        {
            _bluetoothHelper.FindBluetoothDevices("config");
            
        }

        /// <summary>
        /// The worker fetches the newest remote package; the completion handler hides the overlay
        /// first and then shows exactly one message or confirmation.
        /// </summary>
        public void CheckForNewerFirmware()
        {
            var bgw = new BackgroundWorker();
            bgw.DoWork += (sender, args) =>
            {
                args.Result = _firmwareManager.GetLatestRemoteFirmware();

            };

            bgw.RunWorkerCompleted +=
                (sender, args) =>
                {
                    Messenger.Publish(new ShellOverlayHideMessage(ShellOverlay.Content));

                    if (args.Error != null)
                    {
                        
                        Coroutine.BeginExecute(new MessengerInfoRoutine(Resources.G1FirmwareCouldntReachServer).GetEnumerator());
                        return;
                    }
                    IFirmwarePackage remotePackage = args.Result as IFirmwarePackage;
                    if (remotePackage ==  null)
                    {
                        Coroutine.BeginExecute(new MessengerInfoRoutine(Resources.G1FirmwareUpdateUpToDate).GetEnumerator());
                        return;
                    }

                    if (remotePackage != null)
                    {
                        // A remote package is offered when nothing is selected, when its version
                        // is higher, or when the versions match and it was published later. With
                        // version 3 selected, a remote version 3 published later is offered; one
                        // published earlier gets the up-to-date message.
                        if (SelectedUpdate == null || remotePackage.Version > SelectedUpdate.FirmwarePackage.Version ||
                            (remotePackage.Version == SelectedUpdate.FirmwarePackage.Version && remotePackage.TimePublished > SelectedUpdate.FirmwarePackage.TimePublished))
                        {
                            var routine = new MessengerConfirmationRoutine(Resources.G1FirmwareUpdateFoundHeader,
                                string.Format(Resources.G1FirmwareUpdateFoundMessage, remotePackage.Version, remotePackage.TimePublished.ToLocalTime()));
                            Coroutine.BeginExecute(routine.GetEnumerator(),
                                null,
                                (o, eventArgs) =>
                                {
                                    // Only a Yes answer starts the download; any other answer ends
                                    // the flow silently.
                                    if (routine.Result == MessageBoxResult.Yes)
                                    {
                                        DownloadFirmwareAsync(remotePackage);
                                    }
                                });
                            return;
                        }
                    }

                    Coroutine.BeginExecute(new MessengerInfoRoutine(Resources.G1FirmwareUpdateUpToDate).GetEnumerator());
                };

            Messenger.Publish(new ShellOverlayShowMessage(ShellOverlay.Content));
            bgw.RunWorkerAsync();
        }

        /// <summary>
        /// Coroutine: the file dialog runs as the first result, and the package is added only if
        /// the dialog succeeded.
        /// </summary>
        public IEnumerable<IResult> AddFirmwareFile()
        {
            var exec = new OpenG1FirmwareRoutine(_serviceLocator);
            yield return exec;

            if (exec.Result)
            {
                // The failure is recorded in a flag because C# forbids yield return inside a catch
                // clause or inside a try block that has a catch. The error routine is therefore
                // yielded after the try.
                var exception = false;
                try
                {
                    var package = _firmwareManager.AddPackage(exec.FileName);
                    // A null package leaves the current selection unchanged and shows no error.
                    if (package != null)
                    {
                        SelectedUpdate = new FirmwarePackageModel() { FirmwarePackage = package};
                    }
                }
                catch (Exception)
                {
                    exception = true;
                }
                if (exception)
                {
                    yield return new MessengerErrorRoutine(Resources.G1FirmwareImportFailed);
                }
            }
        }

        public void SelectOtherFirmwareWizard()
        {
            var navigator = EditShell as IFirmwareUpdateShellNavigator;
            if (navigator == null) return;

            navigator.ShowSelectFirmwareVersion();
        }

        public void Select(BlockableDeviceModel param)
        {
            // Blocked devices and null parameters cannot be toggled.
            if ((param == null) || (param.IsBlocked))                        
            return;

            param.IsSelected = !param.IsSelected;
            // Only IBluetoothDeviceModel items count toward the limit: with four selected,
            // toggling a fifth gives 5 > 4 and the toggle is reverted.
            if (Devices.Count(item => item.IsSelected && item is IBluetoothDeviceModel) > MaxBluetoothSelect)
            {
                param.IsSelected = false;
            }
            NotifyOfPropertyChange(() => CanApplyFirmware);
        }

        public void SelectionChanged() { }

        protected override void OnActivate()
        {
            base.OnActivate();
            // The shared selection may have changed while the other screen was active, so bindings
            // are refreshed on every activation.
            NotifyOfPropertyChange(() => SelectedUpdate);
            NotifyOfPropertyChange(() => CanApplyFirmware);
            StartLookingForADevice();            
            // Subscription to culture-change messages lasts only while this screen is active;
            // OnDeactivate unsubscribes.
            _messenger.Subscribe(this);
            
        }

        protected override void OnDeactivate(bool close)
        {
            base.OnDeactivate(close);
            StopLookingForADevice();
            _bluetoothHelper.DisposeIncludingDeviceLocator(false);
            _messenger.Unsubscribe(this);
        }

        public IEnumerable<IResult> ApplyFirmware()
        {
            // The selected devices are copied into a list before the dialog, so later selection
            // changes do not alter the targets.
            var targetDevices = Devices.Where(item => item.IsSelected).ToList();
            if (!targetDevices.Any()) yield break;

            var routine = new G1FirmwareEraseDatalogDialogRoutine();
            yield return routine;

            IResult result = null;
            switch (routine.Result)
            {
                case G1FirmwareEraseDatalogDialogRoutine.MessageResult.DownloadDatalog:
                    // Choosing to download the datalog swaps the shell to a Bluetooth connection
                    // screen. result stays null, so the coroutine ends without flashing.
                    Messenger.Publish(new ShellSetActiveItem(new BluetoothG1ConnectionViewModelFactory().GetViewModel(_bluetoothHelperFactory)));
                    break;

                case G1FirmwareEraseDatalogDialogRoutine.MessageResult.UpdateFirmware:
                    result = ApplyFirmware(SelectedUpdate.FirmwarePackage, targetDevices);
                    break;
            }

            if (result == null) yield break;

            yield return result;
            // Discovery was stopped by the private ApplyFirmware before programming and is
            // restarted only after the programming routine has run.
            StartLookingForADevice();
        }

        private IResult ApplyFirmware(IFirmwarePackage package, IEnumerable<BlockableDeviceModel> targetDevices)
        {
            // Returns null for a missing package or no targets; the caller then ends without
            // yielding a routine.
            if (package == null || targetDevices == null || !targetDevices.Any()) return null;

            var configTargets = targetDevices.OfType<IBluetoothDeviceModel>();
            
            // Bluetooth targets accept only Bluetooth-type packages; any other package type returns
            // an error instead of flashing.
            var blcheck = configTargets.Any() && package.Type == FirmwareType.Bluetooth;
            // Bluetooth targets accept only Bluetooth-type packages; otherwise an error routine is
            // returned instead of flashing.
            if (configTargets.Any() && !blcheck)
            {
                return new MessengerErrorRoutine(Resources.G1FirmwareApplyErrorHeader,
                    Resources.G1FirmwareApplyErrorMessageNoBluetooth);
            }
            
            IG1FirmwareUpdateService bluetoothUpdateService = null;

            if (configTargets.Any())
            {
                bluetoothUpdateService =
                    _firmwareServiceFactory.CreateBluetoothFirmwareUpdater(configTargets, package);

                // The timeout comes from the static field, so it is the value last chosen by any
                // instance, or 4000 if none was chosen.
                bluetoothUpdateService.ResetTimeout = resetTimeout;
            }

            StopLookingForADevice();
            // When no target is a Bluetooth model, the routine receives a null service.
            return new FirmwareProgramRoutine(bluetoothUpdateService);
        }

        /// <summary>
        /// Explicit implementation lets the Bluetooth helper raise property changes on this view
        /// model through the IBluetoothOwner interface.
        /// </summary>
        void IBluetoothOwner.NotifyOfPropertyChange<TProperty>(Expression<Func<TProperty>> property)
        {
            base.NotifyOfPropertyChange<TProperty>(property);
        }

        private void DownloadFirmwareAsync(IFirmwarePackage remotePackage)
        {
            var bgw = new BackgroundWorker();
            bgw.DoWork += (sender, args) =>
            {
                // Blocks the worker thread until the package is retrieved; exceptions surface as
                // args.Error in the completion handler.
                args.Result = _firmwareManager.GetPackageBlocking(remotePackage);

            };

            bgw.RunWorkerCompleted +=
                (sender, args) =>
                {
                    if (args.Error != null)
                    {
                        // The error path hides the overlay itself, because it returns before the
                        // try/finally below.
                        Messenger.Publish(new ShellOverlayHideMessage(ShellOverlay.Content));
                        Coroutine.BeginExecute(new MessengerInfoRoutine(Resources.G1FirmwareCouldntReachServer).GetEnumerator());
                        return;
                    }
                    try
                    {
                        IFirmwarePackage package = args.Result as IFirmwarePackage;
                        if (package != null)
                        {
                            SelectedUpdate = new FirmwarePackageModel() { FirmwarePackage = package };
                        }
                    }
                    finally
                    {
                        Messenger.Publish(new ShellOverlayHideMessage(ShellOverlay.Content));
                    }
                    // A null result still hides the overlay through the finally above, then
                    // reports the import as failed.
                    if (args.Result == null)
                        Coroutine.BeginExecute(new MessengerErrorRoutine(Resources.G1FirmwareImportFailed).GetEnumerator());
                };
            Messenger.Publish(new ShellOverlayShowMessage(ShellOverlay.Content));
            bgw.RunWorkerAsync();
        }

        public IEnumerable<IResult> SelectOtherDevice()
        {
            return _bluetoothHelper.SelectOtherDevice();
        }

        public void Handle(CultureChangeMessage message)
        {
            // Only a Changed culture message switches the package's texts, but the selection is
            // re-raised for every culture message.
            if (SelectedUpdate != null && message.Change == CultureChangeMessage.ChangeType.Changed)
                SelectedUpdate.FirmwarePackage.SwitchCulture(System.Threading.Thread.CurrentThread.CurrentCulture);
            NotifyOfPropertyChange(() => SelectedUpdate);
        }
    }
}
