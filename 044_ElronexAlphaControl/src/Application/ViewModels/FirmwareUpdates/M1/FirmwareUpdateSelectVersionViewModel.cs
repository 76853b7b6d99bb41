/*
 * Lets the user pick an M1 firmware package or import one from a file. An OtherFirmwareChecker,
 * built with this view model as its consumer, is reset with SetPackages(null) at construction and
 * again on each activation. Any non-null selection is forwarded to the checker. AddFirmwareFile
 * runs as a coroutine: it opens a file, adds the file as a package to the shared firmware manager,
 * and hands the package to the shell navigator, or shows an error dialog if the import throws.
 */
using System.Collections.Generic;
using System.Linq;
using Caliburn.Micro;
using Elronex.AlphaControl.Application.Coroutines;
using Elronex.AlphaControl.Infrastructure.M1.FirmwareUpdates;
using Elronex.AlphaControl.Properties;
using Elronex.Library;

namespace Elronex.AlphaControl.Application.ViewModels.FirmwareUpdates.M1
{
    public class FirmwareUpdateSelectVersionViewModel : EditChildViewModelBase, IFirmwareUpdateChildViewModel, IOtherFirmwareCheckConsumer
    {
        private readonly IFirmwareManager _firmwareManager;

        public FirmwareUpdateSelectVersionViewModel(IServiceLocator serviceLocator, IFirmwareManager firmwareManager)
            : base(serviceLocator)
        {
            DisplayName = Resources.M1FirmwareUpdateSelectVersionHeader;

            _firmwareManager = firmwareManager;
            // The checker is built after _firmwareManager is assigned, because it receives the
            // manager.
            _otherFirmwareChecker = new OtherFirmwareChecker(_firmwareManager, _serviceLocator, Logger, this);
            _otherFirmwareChecker.SetPackages(null);
        }

        protected override void OnActivate()
        {
            base.OnActivate();
            _otherFirmwareChecker.SetPackages(null);
        }

        private IObservableCollection<FirmwarePackageModel> _packages;

        public IObservableCollection<FirmwarePackageModel> Packages
        {
            get { return _packages; }

            set
            {
                _packages = value;
                // HasPackages is derived from Packages, so both change notifications are raised
                // together.
                NotifyOfPropertyChange(() => Packages);
                NotifyOfPropertyChange(() => HasPackages);
            }
        }

        private FirmwarePackageModel _selectedFirmware;

        public FirmwarePackageModel SelectedFirmware
        {
            get { return _selectedFirmware; }
            set
            {
                _selectedFirmware = value;
                NotifyOfPropertyChange(() => SelectedFirmware);
                // Clearing the selection does not reach the checker, so the checker keeps its last
                // selected item.
                if (_selectedFirmware != null)
                {
                    _otherFirmwareChecker.SelectItem(_selectedFirmware);
                }
            }
        }

        public bool HasPackages
        {
            get
            {
                return Packages != null && Packages.Any();
            }
        }

        /// <summary>
        /// Plain auto-property; assigning it raises no change notification.
        /// </summary>
        public bool Loading
        {
            get;
            set;
        }

        private readonly OtherFirmwareChecker _otherFirmwareChecker;

        public void CheckForOtherFirmware()
        {
            _otherFirmwareChecker.CheckForOtherFirmware();
        }

        public IEnumerable<IResult> AddFirmwareFile()
        {
            var exec = new OpenM1FirmwareRoutine(_serviceLocator);
            // The coroutine suspends here until the open routine finishes, so Result and FileName
            // are read only after that.
            yield return exec;
            if (exec.Result)
            {
                // C# does not allow yield return inside a catch clause, so the catch only sets
                // this flag and the error dialog is yielded afterwards.
                var failed = false;
                try
                {
                    var package = _firmwareManager.AddPackage(exec.FileName);
                    var navigator = EditShell as IFirmwareUpdateShellNavigator;
                    // If AddPackage returns null or the shell is not a navigator, nothing is
                    // selected and no error is shown.
                    if (package != null && navigator != null)
                    {
                        navigator.SelectFirmwarePackage(package);
                    }
                }
                catch
                {
                    failed = true;
                }

                if (failed)
                {
                    yield return _serviceLocator.Resolve<ICoRoutineFactory>()
                                .ErrorDialog(Resources.M1FirmwareImportFailed)
                                .ExecuteAsync();
                }
            }
        }

        /// <summary>
        /// Forwards the package to the shell, whose SelectFirmwarePackage wraps it as the selected
        /// update and switches to the updater screen.
        /// </summary>
        public void SelectFirmwarePackage(IFirmwarePackage package)
        {
            (EditShell as IFirmwareUpdateShellNavigator).SelectFirmwarePackage(package);
        }
    }
}
