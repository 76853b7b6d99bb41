/*
 * Drives the main menu: it exposes one boolean per menu entry, computed from the current license's
 * type, supported device flags and region code, and Start turns a chosen entry into a
 * ShellSetActiveItem message carrying a newly built view model for that screen. License values are
 * resolved again on every property read, so nothing is cached between checks. The constructor
 * subscribes to the event aggregator, removes protobuf registrations for two assemblies from the
 * shared serializer, and starts the password-change coroutine when the principal requires it.
 * Dispose undoes the subscription, and both view load and culture changes ask the view to
 * re-evaluate its menu items.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Reflection;
using Caliburn.Micro;
using Elronex.AlphaControl.Application.Coroutines;
using Elronex.AlphaControl.Application.Messages;
using Elronex.AlphaControl.Application.ViewModels.BaseStations;
using Elronex.AlphaControl.Application.ViewModels.Cloud;
using Elronex.AlphaControl.Application.ViewModels.Filtering;
using Elronex.AlphaControl.Application.ViewModels.FirmwareUpdates;
using Elronex.AlphaControl.Application.ViewModels.Settings;
using Elronex.AlphaControl.Application.ViewModels.TagWriter.Sls;
using Elronex.AlphaControl.Application.ViewModels.TagWriter.M1;
using Elronex.AlphaControl.Application.ViewModels.TagWriter.G1Tag;
using Elronex.AlphaControl.Application.ViewModels.TagWriter.AssetTag;
using Elronex.AlphaControl.Application.ViewModels.TagWriter.Bluetooth;
using Elronex.AlphaControl.Application.ViewModels.TagWriter.AlphaLink;
using Elronex.AlphaControl.Application.ViewModels.TagWriter.AlphaTag;
using Elronex.AlphaControl.Domain;
using Elronex.AlphaControl.Domain.AlphaService;
using Elronex.AlphaControl.Domain.Scba;
using Elronex.AlphaControl.Foundation.CaliburnMicro;
using Elronex.AlphaControl.Infrastructure.AlphaService.BaseStation;
using Elronex.AlphaService.Database;
using Elronex.AlphaService.Messages;
using Elronex.A2.Core.AlphaPersonalNetwork;
using Elronex.Device.TagWriter.Messages.Device;
using Elronex.Library;
using Elronex.Library.Extensions;
using Elronex.Library.Licensing;
using Elronex.AlphaService.Telemetry.Messages;

namespace Elronex.AlphaControl.Application.ViewModels
{
    /// <summary>
    /// NonShared makes MEF build a new instance for each import, so every instance subscribes in
    /// its constructor and has to be disposed to unsubscribe.
    /// </summary>
    [Export(typeof(MainMenuViewModel)), PartCreationPolicy(CreationPolicy.NonShared)]
    public sealed class MainMenuViewModel : ViewModelBase, IHandle<CultureChangeMessage>
    {
        /// <summary>
        /// The only stored dependency; the messenger, principal and license are all resolved
        /// through it on demand.
        /// </summary>
        private readonly IServiceLocator _serviceLocator;

        /// <summary>
        /// Resolved on every access. Subscribe in the constructor and Unsubscribe in Dispose reach
        /// the same aggregator only if the locator returns the same instance each time.
        /// </summary>
        private IEventAggregator Messenger
        {
            get { return _serviceLocator.Resolve<IEventAggregator>(); }
        }
        private IAppPrincipal Principal
        {
            get { return _serviceLocator.Resolve<IAppPrincipal>(); }
        }

        /// <summary>
        /// True for any set region other than Unknown. A missing region maps to Unknown in
        /// GetRegioncode, which makes this false and leaves the firmware switch visible.
        /// </summary>
        private bool HideM1FirmwareSwitch
        {
            get { return !GetRegioncode().Is(Regioncodes.Unknown); }
        }

        /// <summary>
        /// Needs both a Default or Full license and the M1 flag in the supported devices. A missing
        /// license type becomes Basic in GetLicenseType and so fails here.
        /// </summary>
        private bool CanAccessM1Features
        {
            get { return GetLicenseType().IsIn(LicenseTypes.Default, LicenseTypes.Full) && GetSupportedDevices().HasFlag(DeviceTypes.M1); }
        }

        [ImportingConstructor]
        public MainMenuViewModel(IServiceLocator serviceLocator)
        {
            _serviceLocator = serviceLocator;
            Messenger.Subscribe(this);
            // Runs on the shared Serializer singleton each time an instance is built, for the
            // assemblies that contain IAlphaTag and ITelemetryMessage.
            Serializer.Instance.RemoveProtoBufsFromAssembly(Assembly.GetAssembly(typeof(IAlphaTag)));
            Serializer.Instance.RemoveProtoBufsFromAssembly(Assembly.GetAssembly(typeof(ITelemetryMessage)));

            if (Principal.IsChangeOfPasswordRequired)
            {
                // BeginExecute starts the coroutine and returns at once, so construction finishes
                // while the dialog is still open.
                Caliburn.Micro.Coroutine.BeginExecute(ShowChangePasswordDialog());
            }
        }

        /// <summary>
        /// Each guard re-reads the license on every get. With no license type set, GetLicenseType
        /// yields Basic, so entries that accept Basic (this one and Reports) stay available,
        /// together with the entries that always return true.
        /// </summary>
        public bool CanAccessAlphaControl { get { return GetLicenseType().IsIn(LicenseTypes.Basic, LicenseTypes.Full); } }
        /// <summary>
        /// The &gt;= comparison admits Full and any license type ordered after it in the enum,
        /// unlike the IsIn checks, which admit just the listed values.
        /// </summary>
        public bool CanAccessAlphaBase { get { return GetLicenseType() >= LicenseTypes.Full; } }
        /// <summary>
        /// Same condition as CanAccessAlphaLink: a Default or Full license plus the Alpha device
        /// flag.
        /// </summary>
        public bool CanAccessTagWriter { get { return GetLicenseType().IsIn(LicenseTypes.Default, LicenseTypes.Full) && GetSupportedDevices().HasFlag(DeviceTypes.Alpha); } }
        public bool CanAccessSlsConfiguration { get { return GetLicenseType().IsIn(LicenseTypes.Default, LicenseTypes.Full) && GetSupportedDevices().HasFlag(DeviceTypes.Sls); } }
        public bool CanAccessReports { get { return GetLicenseType().IsIn(LicenseTypes.Basic, LicenseTypes.Full); } }
        public bool CanAccessReplay { get { return GetLicenseType() >= LicenseTypes.Full; } }
        public bool CanAccessAlphaLink { get { return GetLicenseType().IsIn(LicenseTypes.Default, LicenseTypes.Full) && GetSupportedDevices().HasFlag(DeviceTypes.Alpha); } }
        /// <summary>
        /// These three are always true, so their Start cases never skip.
        /// </summary>
        public bool CanAccessCloudRegistration { get { return true; } }
        public bool CanAccessAbout { get { return true; } }
        public bool CanAccessSettings { get { return true; } }

        // G1
        public bool CanAccessG1TagWriter { get { return GetLicenseType().IsIn(LicenseTypes.Default, LicenseTypes.Full) && GetSupportedDevices().HasFlag(DeviceTypes.G1); } }
        /// <summary>
        /// Guards both the G1Configuration and the G1Rename cases in Start.
        /// </summary>
        public bool CanAccessG1Configs { get { return GetLicenseType().IsIn(LicenseTypes.Default, LicenseTypes.Full) && GetSupportedDevices().HasFlag(DeviceTypes.G1); } }
        public bool CanAccessG1DataLog { get { return GetLicenseType().IsIn(LicenseTypes.Default, LicenseTypes.Full) && GetSupportedDevices().HasFlag(DeviceTypes.G1); } }
        public bool CanAccessG1FirmwareUpdate { get { return GetLicenseType().IsIn(LicenseTypes.Default, LicenseTypes.Full) && GetSupportedDevices().HasFlag(DeviceTypes.G1); } }

        /// <summary>
        /// Vertical follows access alone, while Big and Small exclude each other on
        /// HideM1FirmwareSwitch. Example: a Full license with the M1 flag and a known region gives
        /// Vertical true, Big true, Small false and FirmwareSwitch false.
        /// </summary>
        public bool CanDisplayM1TagWriterVertical { get { return CanAccessM1TagWriter; } }
        public bool CanDisplayM1TagWriterBig { get { return CanAccessM1TagWriter && HideM1FirmwareSwitch; } }
        public bool CanDisplayM1TagWriterSmall { get { return CanAccessM1TagWriter && !HideM1FirmwareSwitch; } }
        /// <summary>
        /// Start and the display properties use this guard.
        /// </summary>
        internal bool CanAccessM1TagWriter { get { return CanAccessM1Features; } }
        public bool CanAccessM1Configuration { get { return CanAccessM1Features; } }
        public bool CanAccessM1DataLog { get { return CanAccessM1Features; } }
        public bool CanAccessM1FirmwareUpdate { get { return CanAccessM1Features; } }
        /// <summary>
        /// Shown only where no region code is set, because any known region sets
        /// HideM1FirmwareSwitch.
        /// </summary>
        public bool CanAccessM1FirmwareSwitch { get { return CanAccessM1Features && !HideM1FirmwareSwitch; } }

        /// <summary>
        /// Checks the license type only, with no device flag.
        /// </summary>
        public bool CanAccessAssetTagReader { get { return GetLicenseType().IsIn(LicenseTypes.Default, LicenseTypes.Full); } }


        /// <summary>
        /// Caliburn.Micro resumes past the yield only after the routine completes. A routine that
        /// reports cancellation or an error ends the coroutine there, so nothing is saved.
        /// </summary>
        public IEnumerator<IResult> ShowChangePasswordDialog()
        {
            var dialogRoutine = new ChangePasswordDialogRoutine();
            yield return dialogRoutine;

            using (var repository = new DatabaseRepository<User>(true, true, true))
            {
                // The current identity's user record has to exist, because the lines below use the
                // result without a null check.
                var user = repository.FirstOrDefault(record => record.ID == Principal.AppIdentity.Id);

                // The new password is taken from the dialog's view model and stored only in its
                // AES-encrypted form.
                user.Password = dialogRoutine.DialogViewModel.NewPassword.EncryptWithAes();
                // Removes only the first state carrying IsChangeOfPasswordRequired. Any further such
                // states stay on the user.
                var changePassword =
                    user.UserStates.FirstOrDefault(
                        x => x.HasState(UserStateOptions.IsChangeOfPasswordRequired));
                user.UserStates.Remove(changePassword);
                // Clears the flag in memory, so later instances of this view model do not open the
                // dialog again, provided the locator returns the same principal.
                Principal.IsChangeOfPasswordRequired = false;
                // Update and SaveChanges both run inside the using block, so the password and
                // state changes are saved in one call before the repository is disposed.
                repository.Update(user);
                repository.SaveChanges();

            }
        }

        protected override void OnViewLoaded(object view)
        {
            base.OnViewLoaded(view);
            // The as-cast makes views that do not implement IMainMenuView a silent no-op.
            var mainMenuView = view as IMainMenuView;
            mainMenuView?.InvalidateMenuItems();
        }

        /// <summary>
        /// Every case re-checks its own guard, so a call for an entry the license does not allow
        /// does nothing. Every accepted call builds a fresh view model, and none is reused between
        /// calls.
        /// </summary>
        public void Start(MainMenuActionItem actionItem)
        {
            switch (actionItem)
            {
                case MainMenuActionItem.AlphaControl:
                    if (CanAccessAlphaControl)
                    {
                        // Unlike the other entries, this one publishes a ShowTelemetryMessage
                        // instead of ShellSetActiveItem.
                        Messenger.Publish(new ShowTelemetryMessage(null));
                    }
                    break;
                case MainMenuActionItem.AlphaBase:
                    if (CanAccessAlphaBase)
                    {
                        // The device locator comes from Caliburn's static IoC, while the view
                        // model receives _serviceLocator.
                        Messenger.Publish(new ShellSetActiveItem(new BaseStationsSelectViewModel(_serviceLocator, IoC.Get<IBaseStationDeviceLocator>())));
                    }
                    break;


                /// ALPHA TAGWRITER 
                case MainMenuActionItem.AlphaTagWriter:
                    if (CanAccessTagWriter)
                    {
                        // AlphaTagWriter and AlphaLink build the same locator factory over the
                        // personal network service and differ only in the view model factory.
                        Messenger.Publish(new ShellSetActiveItem(
                             new AlphaTagViewModelFactory().GetViewModel(
                                   new BlockableDeviceLocatorFactoryAlphaLink(IoC.Get< IAlphaPersonalNetworkService >()))));
                    }
                    break;

                /// ALPHALINK
                case MainMenuActionItem.AlphaLink:
                    if (CanAccessAlphaLink)
                    {
                        Messenger.Publish(new ShellSetActiveItem(
                            new AlphaLinkViewModelFactory().GetViewModel(
                                  new BlockableDeviceLocatorFactoryAlphaLink(IoC.Get<IAlphaPersonalNetworkService>()))));
                    }
                    break;
                case MainMenuActionItem.Reports:
                    if (CanAccessReports)
                    {
                        // Reports and Replay share IncidentFilteredViewModel. Reports passes
                        // default settings, while Replay sets IsReplayMode and its own header
                        // resource name.
                        var viewModel = new IncidentFilteredViewModel(new FilteredIncidentSettings());
                        Messenger.Publish(new ShellSetActiveItem(viewModel));
                    }
                    break;
                case MainMenuActionItem.Replay:
                    if (CanAccessReplay)
                    {
                        var viewModel = new IncidentFilteredViewModel(new FilteredIncidentSettings { IsReplayMode = true, HeadlineResourceName = "ReplayHeader" });
                        Messenger.Publish(new ShellSetActiveItem(viewModel));
                    }
                    break;
                case MainMenuActionItem.Settings:
                    if (CanAccessSettings)
                    {
                        var subViewModels = new SettingsSubViewItems();

                        // The settings menu gets the principal and messenger as resolved now, plus
                        // a new set of sub-view items.
                        var viewModel = new SettingsMenuViewModel(Principal, Messenger, subViewModels);
                        Messenger.Publish(new ShellSetActiveItem(viewModel));
                    }
                    break;

                case MainMenuActionItem.CloudRegistration:
                    if (CanAccessCloudRegistration)
                    {
                        var viewModel = new CloudServicesSelectViewModel(Messenger, _serviceLocator);
                        Messenger.Publish(new ShellSetActiveItem(viewModel));
                    }
                    break;
                case MainMenuActionItem.About:
                    if (CanAccessAbout)
                    {
                        var viewModel = new AboutViewModel(Principal, Messenger);
                        Messenger.Publish(new ShellSetActiveItem(viewModel));
                    }
                    break;

                /// G1 FIRMWARE
                case MainMenuActionItem.G1FirmwareUpdate:
                    if (CanAccessG1FirmwareUpdate)
                    {
                        // This is the FirmwareUpdateShellViewModel reached through the imported
                        // FirmwareUpdates namespace. The M1 case qualifies its namespace to pick a
                        // different class of the same name.
                        var viewModel = new FirmwareUpdateShellViewModel(_serviceLocator);
                        Messenger.Publish(new ShellSetActiveItem(viewModel));
                    }
                    break;

                /// G1 TAGWRITER 
                case MainMenuActionItem.G1TagWriter:
                    if (CanAccessG1TagWriter)
                    {

                        // The G1 tag writer takes two locator factories, one over the personal
                        // network service and one over the G1 service bus factory, plus every
                        // IG1TagSubViewModel export from IoC.GetAll.
                        var viewModel = new G1TagViewModel(_serviceLocator.Resolve<IEventAggregator>(), _serviceLocator,
                            new BlockableDeviceLocatorFactoryG1Tag(
                                     _serviceLocator.Resolve<IAlphaPersonalNetworkService>()),
                            new BlockableDeviceLocatorFactoryG1BtModule(
                                    _serviceLocator.Resolve<IG1ServiceBusFactory>()),
                            IoC.GetAll<IG1TagSubViewModel>());
                        Messenger.Publish(new ShellSetActiveItem(viewModel));
                    }
                    break;

                /// G1 CONFIGURATION
                case MainMenuActionItem.G1Configuration:
                    if (CanAccessG1Configs)
                    {
                        // Configuration and Rename share the CanAccessG1Configs guard, and each
                        // builds its own G1BluetoothHelperFactory.
                        var viewModel = new BluetoothG1ConfigViewModel(_serviceLocator,
                                new G1BluetoothHelperFactory(_serviceLocator));
                        Messenger.Publish(new ShellSetActiveItem(viewModel));
                    }
                    break;
                /// G1 RENAME
                case MainMenuActionItem.G1Rename:
                    if (CanAccessG1Configs)
                    {
                        var viewModel = new BluetoothG1RenameViewModel(_serviceLocator,
                           new G1BluetoothHelperFactory(_serviceLocator));
                        Messenger.Publish(new ShellSetActiveItem(viewModel));
                    }
                    break;
                /// G1 LOG
                case MainMenuActionItem.G1Datalog:
                    if (CanAccessG1DataLog)
                    {
                        // The data log screen comes from a factory that is given the Bluetooth
                        // helper factory.
                        Messenger.Publish(new ShellSetActiveItem(new BluetoothG1ConnectionViewModelFactory().GetViewModel(new G1BluetoothHelperFactory(_serviceLocator))));
                    }
                    break;


                case MainMenuActionItem.SlsConfiguration:
                    if (CanAccessSlsConfiguration)
                    {
                        // The SLS locator factory is built over the personal network service from
                        // Caliburn's static IoC.
                        Messenger.Publish(
                            new ShellSetActiveItem(
                                 new SlsViewModelFactory().GetViewModel(
                                         new BlockableDeviceLocatorFactorySls(IoC
                                             .Get<IAlphaPersonalNetworkService>()))));
                    }
                    break;


                case MainMenuActionItem.M1TagWriter:
                    if (CanAccessM1TagWriter)
                    {
                        // The M1 writer receives the principal and aggregator resolved at this
                        // point, and every IM1TagSubViewModel export.
                        Messenger.Publish(new ShellSetActiveItem(
                          new M1TagViewModel(
                                  _serviceLocator.Resolve<IAppPrincipal>(),
                                  _serviceLocator.Resolve<IEventAggregator>(),
                                  new BlockableDeviceLocatorFactoryM1(
                                          _serviceLocator.Resolve<IAlphaPersonalNetworkService>()), IoC.GetAll<IM1TagSubViewModel>())));
                    }
                    break;
                case MainMenuActionItem.M1Configuration:
                    if (CanAccessM1Configuration)
                    {
                        Messenger.Publish(new ShellSetActiveItem(
                         new BluetoothM1ConfigViewModel(  _serviceLocator,
                                new M1BluetoothHelperFactory(_serviceLocator))));
                    }
                    break;
                // Shares the CanAccessM1Configuration guard with the M1Configuration case.
                case MainMenuActionItem.M1ConfigurationTransfer:
                    if (CanAccessM1Configuration)
                    {
                        Messenger.Publish(new ShellSetActiveItem(
                        new BluetoothM1ConfigTransferViewModel(_serviceLocator,
                                new M1BluetoothHelperFactory(_serviceLocator))));
                    }
                    break;
                case MainMenuActionItem.M1Datalog:
                    if (CanAccessM1DataLog)
                    {
                        Messenger.Publish(new ShellSetActiveItem(new BluetoothM1ConnectionViewModelFactory().GetViewModel(new M1BluetoothHelperFactory(_serviceLocator))));
                    }
                    break;
                case MainMenuActionItem.M1FirmwareUpdate:
                    if (CanAccessM1FirmwareUpdate)
                    {
                        // The namespace is qualified to pick the M1 shell instead of the imported
                        // G1 one.
                        var viewModel = new FirmwareUpdates.M1.FirmwareUpdateShellViewModel(_serviceLocator);
                        Messenger.Publish(new ShellSetActiveItem(viewModel));
                    }
                    break;
                case MainMenuActionItem.M1FirmwareSwitch:
                    // This guard is false whenever a region code is set, so the switch screen
                    // opens only without a region.
                    if (CanAccessM1FirmwareSwitch)
                    {
                        Messenger.Publish(new ShellSetActiveItem(
                       new M1FirmwareSwitchViewModel(  _serviceLocator,
                              new M1BluetoothHelperFactory(_serviceLocator))));
                    }
                    break;


                /// G1 ASSET TAGREADER 
                case MainMenuActionItem.AssetTagReader:
                    if (CanAccessAssetTagReader)
                    {

                        // Unlike the G1 and M1 tag writers, this resolves a single sub view model
                        // through IIoC instead of collecting all exports.
                        var viewModel = new AssetTagViewModel(_serviceLocator,
                            new BlockableDeviceLocatorFactoryG1Tag(
                                     _serviceLocator.Resolve<IAlphaPersonalNetworkService>()),
                            _serviceLocator.Resolve<IIoC>().Get<IAssetTagSubViewModel>(null));
                        Messenger.Publish(new ShellSetActiveItem(viewModel));
                    }
                    break;

                default:
                    // Thrown for any MainMenuActionItem value that has no case above.
                    throw new ArgumentOutOfRangeException();
            }
        }

        private Regioncodes GetRegioncode()
        {
            // A license without a region code counts as Unknown, which shows the M1 firmware
            // switch.
            return _serviceLocator.Resolve<IAlphaControlLicense>().Regioncode ?? Regioncodes.Unknown;
        }
        private LicenseTypes GetLicenseType()
        {
            // A missing license type falls back to Basic, so an unset license still grants the
            // Basic-level entries.
            return _serviceLocator.Resolve<IAlphaControlLicense>().LicenseType ?? LicenseTypes.Basic;
        }
        private DeviceTypes GetSupportedDevices()
        {
            // Missing supported devices fall back to Unknown, and the device-flag checks then test
            // against that value.
            return _serviceLocator.Resolve<IAlphaControlLicense>().SupportedDevices ?? DeviceTypes.Unknown;
        }

        public void Handle(CultureChangeMessage message)
        {
            // Reached through the CultureChangeMessage subscription made in the constructor. The
            // null-conditional call skips this when no view is attached or the view lacks
            // IMainMenuView.
            var view = GetView() as IMainMenuView;
            view?.InvalidateMenuItems();
        }

        public override void Dispose(bool disposing, bool disposed)
        {
            // Skips unsubscribing when no locator was supplied, because Messenger would
            // dereference it.
            if (_serviceLocator != null)
            {
                Messenger.Unsubscribe(this);
            }
            // The base disposal runs after unsubscribing, so the aggregator no longer delivers
            // culture changes to this instance.
            base.Dispose(disposing, disposed);
        }
    }
}
