/*
 * Lists firmware packages for the user to pick from, merging the locally stored packages with
 * remote ones fetched on demand, and hands the chosen package to the edit shell's firmware
 * navigator. SetPackages rebuilds the whole list each time and marks entries that came from the
 * fetched set as remote. Choosing an entry through SelectedFirmware either forwards a local
 * package at once, or asks for confirmation, downloads it on a background worker and then forwards
 * it. The Loading flag and the shell overlay bracket each background job: both are set just before
 * the worker starts and cleared in its completion handler whatever the outcome.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Caliburn.Micro;
using Lib.FirmwareDownloads;
using Elronex.AlphaControl.Application.Coroutines;
using Elronex.AlphaControl.Application.Messages;
using Elronex.AlphaControl.Application.ViewModels.FirmwareUpdates.M1;
using Elronex.AlphaControl.Application.Views.FirmwareUpdates;
using Elronex.AlphaControl.Properties;
using Elronex.Library;
using Screen = Caliburn.Micro.Screen;

namespace Elronex.AlphaControl.Application.ViewModels.FirmwareUpdates
{
    public class FirmwareUpdateSelectVersionViewModel
        : EditChildViewModelBase, IFirmwareUpdateChildViewModel
    {
        private readonly IFirmwareManager _firmwareManager;
        private IObservableCollection<FirmwarePackageModel> _packages;
        private FirmwarePackageModel _selectedFirmware;
        private bool _loading;

        public FirmwareUpdateSelectVersionViewModel(IServiceLocator serviceLocator, IFirmwareManager firmwareManager)
            : base(serviceLocator)
        {
            DisplayName = Resources.G1FirmwareUpdateSelectVersionHeader;
            _firmwareManager = firmwareManager;
            // Starts with local packages only; remote entries appear only after
            // CheckForOtherFirmware succeeds.
            SetPackages(null);
        }

        protected override void OnActivate()
        {
            base.OnActivate();
            // Rebuilding on each activation drops remote entries fetched during an earlier visit
            // and leaves only the local list.
            SetPackages(null);
        }

        public IObservableCollection<FirmwarePackageModel> Packages
        {
            get { return _packages; }
            private set
            {
                _packages = value;
                NotifyOfPropertyChange(() => Packages);
                // HasPackages is derived from Packages, so both notifications must follow every
                // assignment.
                NotifyOfPropertyChange(() => HasPackages);
            }
        }

        public FirmwarePackageModel SelectedFirmware
        {
            get { return _selectedFirmware; }
            set
            {
                _selectedFirmware = value;
                NotifyOfPropertyChange(() => SelectedFirmware);
                // Only a non-null value starts a selection; the decline path of
                // DownloadFirmwarePackage sets null to clear the choice without triggering
                // anything.
                if (_selectedFirmware != null)
                    SelectItem(_selectedFirmware);
            }
        }

        public bool HasPackages { get { return Packages != null && Packages.Any(); } }

        public bool Loading
        {
            get { return _loading; }
            private set
            {
                // Skipping equal values avoids raising change notifications when the flag is
                // rewritten to its current value.
                if (_loading == value) return;
                _loading = value;
                NotifyOfPropertyChange("Loading");
            }
        }

        public void CheckForOtherFirmware()
        {
            // A running check blocks a second one; DownloadFirmwarePackage sets the same flag, so
            // a running download blocks it too.
            if (Loading) return;

            var worker = new System.ComponentModel.BackgroundWorker();
            worker.DoWork += (sender, args) =>
            {
                // Runs off the UI thread; an exception thrown here reaches the completion handler
                // as args.Error instead of propagating.
                args.Result = _firmwareManager.GetAllAvailableFirmwareListBlocking();
            };

            worker.RunWorkerCompleted += (sender, args) =>
            {
                try
                {
                    if (args.Error != null)
                    {
                        Coroutine.BeginExecute(new MessengerInfoRoutine(Resources.G1FirmwareCouldntReachServer).GetEnumerator());
                        return;
                    }

                    var fpList = args.Result as IEnumerable<IFirmwarePackage>;
                    if (fpList != null)
                    {
                        // Only packages not stored locally are added, so a firmware already on
                        // disk is not listed twice.
                        SetPackages(fpList.Where(package => !package.LocallyAvailable));
                    }
                }
                finally
                {
                    // In finally so the overlay and flag are cleared also after the early return
                    // on error.
                    Messenger.Publish(new ShellOverlayHideMessage(ShellOverlay.Content));
                    Loading = false;
                }
            };

            Messenger.Publish(new ShellOverlayShowMessage(ShellOverlay.Content));
            Loading = true;
            worker.RunWorkerAsync();
        }
        public void SelectItem(FirmwarePackageModel selectedFirmware)
        {
            // Remote entries must be downloaded first; only a local package is passed to the
            // navigator.
            if (selectedFirmware.Location == PackageLocation.Local)
            {
                (EditShell as IFirmwareUpdateShellNavigator).SelectFirmwarePackage(selectedFirmware.FirmwarePackage);
            }
            else
            {
                DownloadFirmwarePackage(selectedFirmware);
            }
        }

        public IEnumerable<IResult> AddFirmwareFile()
        {        
            var exec = new OpenG1FirmwareRoutine(_serviceLocator);

            // Caliburn runs the file dialog routine and resumes this method only after it
            // completes, so exec.Result and exec.FileName are filled when read below.
            yield return exec;
       
            if (exec.Result)
            {
                bool problem = false;
                try
                {
                    var package = _firmwareManager.AddPackage(exec.FileName);
                    var context = EditShell as IFirmwareUpdateShellNavigator;
                    if (package != null && context != null)
                    {
                        context.SelectFirmwarePackage(package);
                    }
                }
                catch
                {
                    // A yield return is not allowed inside a catch block, so the failure is
                    // recorded and the error dialog is yielded afterwards; a null package without
                    // an exception shows nothing.
                    problem = true;
                }
                if (problem)
                {
                    yield return new MessengerErrorRoutine(Resources.G1FirmwareImportFailed);
                }
            }
        }

        private void DownloadFirmwarePackage(FirmwarePackageModel firmwareModel)
        {
            var confirmation = new MessengerConfirmationRoutine(Resources.MessageG1FirmwareDownloadHeader, Resources.MessageG1FirmwareDownloadContent);
            Coroutine.BeginExecute(confirmation.GetEnumerator(), null, (s, a) =>
            {
                // Any answer other than Yes clears the selection and downloads nothing.
                if (confirmation.Result != System.Windows.MessageBoxResult.Yes)
                {
                    SelectedFirmware = null;
                    return;
                }

                var worker = new System.ComponentModel.BackgroundWorker();
                worker.DoWork += (sender, args) =>
                {
                    args.Result = _firmwareManager.GetPackageBlocking(firmwareModel.FirmwarePackage);
                };

                worker.RunWorkerCompleted += (sender, args) =>
                {
                    try
                    {
                        if (args.Error != null)
                        {
                            Coroutine.BeginExecute(new MessengerInfoRoutine(Resources.G1FirmwareCouldntReachServer).GetEnumerator());
                            return;
                        }

                        var package = args.Result as IFirmwarePackage;
                        if (package != null)
                        {
                            // The model is updated in place, so selecting this entry again goes
                            // straight to the navigator without another download.
                            firmwareModel.FirmwarePackage = package;
                            firmwareModel.Location = PackageLocation.Local;

                            (EditShell as IFirmwareUpdateShellNavigator).SelectFirmwarePackage(firmwareModel.FirmwarePackage);
                        }
                    }
                    finally
                    {
                        Messenger.Publish(new ShellOverlayHideMessage(ShellOverlay.Content));
                        Loading = false;
                    }
                };

                Messenger.Publish(new ShellOverlayShowMessage(ShellOverlay.Content));
                Loading = true;
                worker.RunWorkerAsync();
            });
        }

        private void SetPackages(IEnumerable<IFirmwarePackage> additionalPackages)
        {
            var packages = _firmwareManager.GetLocalFirmwareList();
            if (additionalPackages != null)
            {
                packages = packages.Concat(additionalPackages);
            }

            // OrderBy is stable, so packages with equal versions keep their input order, local
            // ones before fetched ones; for example local 1.2 plus remote 1.3 and 1.2 gives 1.3
            // remote, 1.2 local, 1.2 remote.
            Packages = new BindableCollection<FirmwarePackageModel>(
                (from package in packages
                 orderby package.Version descending
                 select new FirmwarePackageModel
                 {
                     // Location is Remote when Contains finds the package in additionalPackages
                     // under default equality; with null every entry is Local.
                     FirmwarePackage = package,
                     Location = additionalPackages != null && additionalPackages.Contains(package) ? PackageLocation.Remote : PackageLocation.Local
                 }));
        }
    }
}
