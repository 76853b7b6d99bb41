/*
 * Wizard step for choosing the M1 firmware package to switch to. The constructor builds a firmware
 * manager from the stored M1 update settings and gives it to three helpers: a latest-firmware
 * finder, an other-firmware checker and a newer-firmware checker. Each helper gets this instance
 * as its consumer, so results come back through the consumer methods. A state enum drives the
 * message text, its visibility and CanNext. Setting SelectedUpdate or Packages, or calling
 * ShowSelectFirmwareVersion, changes the state and re-raises those bindings. The chosen package is
 * kept on the wizard owner, and Next is allowed only for a selected package of version 1.31 or
 * later.
 */
using System.Collections.Generic;
using Caliburn.Micro;
using Elronex.AlphaControl.Application.Coroutines;
using Elronex.AlphaControl.Application.ViewModels.FirmwareUpdates.M1;
using Elronex.AlphaControl.Application.ViewModels.TagWriter.M1.M1Wizard;
using Elronex.AlphaControl.Domain.Settings;
using Elronex.AlphaControl.Infrastructure.M1.FirmwareUpdates;
using Elronex.Library;
using Elronex.Library.Extensions;
using Elronex.Library.Settings;
using NLog;
using System.Linq;
using System.Timers;
using NLog.Fluent;
using Timer = System.Timers.Timer;

namespace Elronex.AlphaControl.Application.ViewModels.TagWriter.M1.FirmwareSwitch
{
    public class M1FirmwareSwitchSelectVersionViewModel : M1WizardSubViewModelBase<IFirmwareSwitchOwner>, IFirmwareConsumer, IOtherFirmwareCheckConsumer, INewerFirmwareCheckConsumer
    {
        private readonly IFirmwareManager _firmwareManager;
        private readonly IServiceLocator _serviceLocator;
        private readonly LatestFirmwareFinder _latestFirmwareFinder;
        private readonly OtherFirmwareChecker _otherFirmwareChecker;
        private readonly NewerFirmwareChecker _newerFirmwareChecker;
        private FirmwarePackageModel _selectedFirmware;
        private IObservableCollection<FirmwarePackageModel> _packages;
        private M1FirmwareSwitchSelectVersionStates _m1FirmwareSwitchSelectVersionState;

        /// <summary>
        /// firmwareChecking is the state at construction. noFirmwareAvailable follows a null
        /// selection or an empty package list. firmwaresListed follows a non-empty list.
        /// firmwareSelected follows a non-null selection.
        /// </summary>
        public enum M1FirmwareSwitchSelectVersionStates
        {
            firmwareChecking,
            noFirmwareAvailable,
            firmwareSelected,
            firmwaresListed
        }

        public M1FirmwareSwitchSelectVersionViewModel(IM1WizardViewModelParent parent) : base(parent)
        {
            M1FirmwareSwitchSelectVersionState = M1FirmwareSwitchSelectVersionStates.firmwareChecking;
            _serviceLocator = M1WizardOwner.ServiceLocator;
            // The service locator must be assigned before this virtual call, because the default
            // GetFirmwareManager resolves settings through it. The call runs before any subclass
            // constructor body, so an override cannot rely on subclass fields.
            _firmwareManager = GetFirmwareManager();

            NotifyOfPropertyChange(() => SelectedUpdate);
            // The three helpers share one manager and this instance, so whichever helper reports a
            // result changes the same state and the same owner selection.
            _latestFirmwareFinder = new LatestFirmwareFinder(_firmwareManager, Logger, this);
            _otherFirmwareChecker = new OtherFirmwareChecker(_firmwareManager, _serviceLocator, Logger, this);
            _newerFirmwareChecker = new NewerFirmwareChecker(_firmwareManager, _serviceLocator, Logger, this);
        }

        public override string Caption => Properties.Resources.M1FirmwareSwitchStep3Caption;

        public override string Description => Properties.Resources.M1FirmwareSwitchStep3Description;

        /// <summary>
        /// Reads the M1 update settings to get the package id, server path and full local storage
        /// path, then asks the factory for a manager with those values; this is protected virtual
        /// so a subclass can supply another manager.
        /// </summary>
        protected virtual IFirmwareManager GetFirmwareManager()
        {
            ISettings settings = _serviceLocator.Resolve<ISettings>();
            M1FirmwareUpdateSettings firmwareUpdateSettingsM1 = settings.Read(new M1FirmwareUpdateSettings());
            string saveLocation = firmwareUpdateSettingsM1.GetFullStoragePath();
            return FirmwareManagerFactory.GetManager(firmwareUpdateSettingsM1.FirmwarePackageId,
                firmwareUpdateSettingsM1.ServerPath, saveLocation);
        }

        #region Properties

        public string FirmwareHandlingMessage
        {
            get
            {
                // The text depends on the state. A selected package yields the valid or invalid
                // version message, a listed set asks the user to pick one, and firmwareChecking or
                // noFirmwareAvailable give an empty string.
                switch (_m1FirmwareSwitchSelectVersionState)
                {
                    case M1FirmwareSwitchSelectVersionStates.firmwareSelected:
                        return SelectedFirmwareValid() ? Properties.Resources.M1FirmwareSwitchValidVersion : Properties.Resources.M1FirmwareSwitchInvalidVersion;
                    case M1FirmwareSwitchSelectVersionStates.firmwaresListed:
                        return Properties.Resources.M1FirmwareSwitchSelectPackage;
                    default:
                        return string.Empty;
                }
            }
        }

        public bool ShowFirmwareHandlingMessage => _m1FirmwareSwitchSelectVersionState == M1FirmwareSwitchSelectVersionStates.firmwareSelected
                                                   || _m1FirmwareSwitchSelectVersionState == M1FirmwareSwitchSelectVersionStates.firmwaresListed;

        /// <summary>
        /// Version compares component by component, so 1.4 is below 1.31 (minor 4 &lt; 31), 1.30
        /// fails, and 1.31, 1.31.0 and 2.0 pass.
        /// </summary>
        private bool SelectedFirmwareValid() => SelectedUpdate != null && SelectedUpdate.FirmwarePackage.Version >= new System.Version(1, 31);

        public bool Loading { get; set; }

        /// <summary>
        /// Both conditions are needed. Being in firmwareSelected with a package older than 1.31
        /// still keeps Next disabled.
        /// </summary>
        public bool CanNext => _m1FirmwareSwitchSelectVersionState == M1FirmwareSwitchSelectVersionStates.firmwareSelected && SelectedFirmwareValid();

        public M1FirmwareSwitchSelectVersionStates M1FirmwareSwitchSelectVersionState
        {
            get { return _m1FirmwareSwitchSelectVersionState; }
            set
            {
                // Only the state property's own notification depends on a real change. The three
                // dependent properties are always re-raised because their values also depend on
                // SelectedUpdate. Choosing a second package keeps firmwareSelected but can switch
                // the valid or invalid message and CanNext.
                if (_m1FirmwareSwitchSelectVersionState != value)
                {
                    _m1FirmwareSwitchSelectVersionState = value;
                    NotifyOfPropertyChange(() => M1FirmwareSwitchSelectVersionState);
                }
                NotifyOfPropertyChange(() => FirmwareHandlingMessage);
                NotifyOfPropertyChange(() => ShowFirmwareHandlingMessage);
                NotifyOfPropertyChange(() => CanNext);
            }
        }

        public FirmwarePackageModel SelectedUpdate
        {
            // The selection is read from and written to the wizard owner rather than a field here,
            // so the owner holds the package that later use relies on.
            get { return M1WizardOwner.SelectedUpdate; }
            set
            {
                M1WizardOwner.SelectedUpdate = value;
                // Any non-null package moves the state to firmwareSelected, even from
                // firmwaresListed; null drops it to noFirmwareAvailable.
                M1FirmwareSwitchSelectVersionState = value == null ? M1FirmwareSwitchSelectVersionStates.noFirmwareAvailable : M1FirmwareSwitchSelectVersionStates.firmwareSelected;
                NotifyOfPropertyChange(() => SelectedUpdate);
            }
        }

        public IObservableCollection<FirmwarePackageModel> Packages
        {
            get { return _packages; }
            set
            {
                Logger.Info($"Packages set:{value.Count}");
                _packages = value;
                // A non-empty list moves the state to firmwaresListed even if a package was
                // selected before, and that disables Next until a new selection is made; an empty
                // list gives noFirmwareAvailable.
                M1FirmwareSwitchSelectVersionState = _packages.Any() ? M1FirmwareSwitchSelectVersionStates.firmwaresListed : M1FirmwareSwitchSelectVersionStates.noFirmwareAvailable;
                NotifyOfPropertyChange(() => Packages);
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// These two consumer callbacks do nothing here; the state changes only through the
        /// selection, the package list and ShowSelectFirmwareVersion.
        /// </summary>
        public void FindLatestFirmwareStarted()
        {
        }

        public void FindLatestFirmwareDone()
        {
        }

        protected override void OnActivate()
        {
            base.OnActivate();
            // The lookup starts on every activation, not only the first, so returning to this step
            // searches again.
            _latestFirmwareFinder.FindLatesFirmware();
        }

        #endregion

        #region IFirmwareConsumer

        public void SelectFirmwarePackage(IFirmwarePackage package)
        {
            // The package is wrapped in a model and assigned through SelectedUpdate, so the
            // owner's selection, the state and CanNext all update together.
            SelectedUpdate = new FirmwarePackageModel { FirmwarePackage = package };
        }

        #endregion

        #region IOtherFirmwareCheckConsumer

        public void ShowSelectFirmwareVersion()
        {
            Logger.Warn($"{nameof(ShowSelectFirmwareVersion)}");
            // The state is set to noFirmwareAvailable while the owner's selection is left in
            // place. SelectedUpdate is re-raised so the view reads it from the owner again.
            M1FirmwareSwitchSelectVersionState = M1FirmwareSwitchSelectVersionStates.noFirmwareAvailable;
            NotifyOfPropertyChange(() => SelectedUpdate);
        }

        #endregion

        /// <summary>
        /// This is a Caliburn coroutine: the open-file routine runs after the first yield, and
        /// execution continues here only once that routine has finished.
        /// </summary>
        public IEnumerable<IResult> AddFirmwareFile()
        {
            Logger.Info($"{nameof(AddFirmwareFile)}");
            var exec = new OpenM1FirmwareRoutine(_serviceLocator);

            yield return exec;

            // A false Result ends the coroutine quietly with no message and no change.
            if (exec.Result)
            {
                // The failure is recorded in a flag because C# does not allow yield return inside
                // a catch block; the error dialog is yielded after the try statement.
                bool failedToAddFirmware = false;
                try
                {
                    IFirmwarePackage firmwarePackage = _firmwareManager.AddPackage(exec.FileName);

                    // A null package from AddPackage leaves the current selection unchanged and
                    // shows no error.
                    if (firmwarePackage != null)
                    {
                        SelectedUpdate = new FirmwarePackageModel { FirmwarePackage = firmwarePackage };
                    }
                }
                catch
                {
                    failedToAddFirmware = true;
                }

                if (failedToAddFirmware)
                {
                    yield return new MessengerErrorRoutine(Properties.Resources.M1FirmwareImportFailed);
                }
            }
        }

        public void SelectOtherFirmwareWizard()
        {
            Logger.Info($"{nameof(SelectOtherFirmwareWizard)}");
            _otherFirmwareChecker.SetPackages(null);
        }

        public void CheckForOtherFirmware()
        {
            _otherFirmwareChecker.CheckForOtherFirmware();
        }

        public void CheckForNewerFirmware()
        {
            Logger.Info($"{nameof(CheckForNewerFirmware)}");
            _newerFirmwareChecker.CheckForNewerFirmware();
        }

        /// <summary>
        /// This is separate from SelectedUpdate: a non-null choice is passed to the other-firmware
        /// checker, and setting it to null only clears this field.
        /// </summary>
        public FirmwarePackageModel SelectedFirmware
        {
            get => _selectedFirmware;
            set
            {
                _selectedFirmware = value;
                NotifyOfPropertyChange(() => SelectedFirmware);
                if (_selectedFirmware != null)
                {
                    _otherFirmwareChecker.SelectItem(_selectedFirmware);
                }
            }
        }
    }
}
