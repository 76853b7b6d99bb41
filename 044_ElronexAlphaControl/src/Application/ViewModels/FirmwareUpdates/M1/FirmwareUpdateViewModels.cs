/*
 * Moves firmware selection and update logic out of the view models into helper classes that report
 * back through consumer interfaces. LatestFirmwareFinder picks the highest local version and
 * either selects it or asks the consumer to show version selection. OtherFirmwareChecker fetches
 * all available packages, merges those not stored locally into the consumer's list and downloads a
 * remote pick after confirmation. NewerFirmwareChecker asks for the latest remote package,
 * compares it with the consumer's current update and offers to download it. Blocking manager calls
 * run on BackgroundWorkers; the checkers show the shell overlay before starting and hide it on
 * completion, while the finder brackets its work with consumer callbacks.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Windows;
using Caliburn.Micro;
using Elronex.AlphaControl.Application.Coroutines;
using Elronex.AlphaControl.Application.Messages;
using Elronex.AlphaControl.Infrastructure.M1.FirmwareUpdates;
using Elronex.Library;


namespace Elronex.AlphaControl.Application.ViewModels.FirmwareUpdates.M1
{
    /// <summary>
    /// Pairs a package with where it currently lives, so a list entry can switch from remote to
    /// local after a download.
    /// </summary>
    public class FirmwarePackageModel : PropertyChangedBase
    {
        private PackageLocation _location;

        public PackageLocation Location
        {
            get { return _location; }
            set
            {
                // Notifies only on an actual change.
                if (_location != value)
                {
                    _location = value;
                    NotifyOfPropertyChange(() => Location);
                }
            }
        }

        /// <summary>
        /// Plain property without change notification; the download paths replace it and then set
        /// Location.
        /// </summary>
        public IFirmwarePackage FirmwarePackage { get; set; }
    }



    public class LatestFirmwareFinder
    {
        private readonly IFirmwareManager _firmwareManager;
        private readonly NLog.Logger _logger;
        private readonly IFirmwareConsumer _consumer;


        public LatestFirmwareFinder(IFirmwareManager firmwareManager, NLog.Logger logger, IFirmwareConsumer consumer)
        {
            _firmwareManager = firmwareManager;
            _logger = logger;
            _consumer = consumer;
        }

        /// <summary>
        /// FindLatestFirmwareStarted runs before the worker starts and FindLatestFirmwareDone runs
        /// in a finally after the result is handled, so the consumer always sees a matching pair
        /// even if handling throws.
        /// </summary>
        public void FindLatesFirmware()
        {
            var worker = new System.ComponentModel.BackgroundWorker();
            worker.DoWork += (sender, args) =>
            {
                var packages = _firmwareManager.GetLocalFirmwareList();
                if (packages != null)
                {
                    // Materialized once so the sequence is not enumerated several times.
                    var allPackages = packages as IFirmwarePackage[] ?? packages.ToArray();
                    // Starts from the last element and replaces it only with a strictly higher
                    // version; for versions 1.0, 2.0, 1.5 it starts at 1.5, then 2.0 replaces it.
                    // An empty list leaves null.
                    var latest = allPackages.Any() ? allPackages.Last() : null;
                    foreach (var p in allPackages)
                    {
                        if (p.Version > (latest != null ? latest.Version : (Version)null))
                            latest = p;
                    }
                    args.Result = latest;
                }
                else
                {
                    args.Result = null;
                }
            };
            worker.RunWorkerCompleted += (sender, args) =>
            {
                try
                {
                    HandleRunWorkerCompleted(args);
                }
                finally
                {
                    _consumer.FindLatestFirmwareDone();
                }
            };

            _consumer.FindLatestFirmwareStarted();
            worker.RunWorkerAsync();
        }

        private void HandleRunWorkerCompleted(System.ComponentModel.RunWorkerCompletedEventArgs args)
        {
            // A failed search and an empty result both fall back to letting the user pick a
            // version.
            if (args.Error != null)
            {
                _consumer.ShowSelectFirmwareVersion();
                _logger.Warn(args.Error);
                return;
            }

            var result = args.Result as IFirmwarePackage;
            if (result == null)
            {
                _consumer.ShowSelectFirmwareVersion();

                _logger.Warn("result == null");
                return;
            }
            _consumer.SelectFirmwarePackage(result);
            _logger.Warn(string.Format("result: {0}",result));
        }
    }

    public class OtherFirmwareChecker
    {
        private readonly IFirmwareManager _firmwareManager;
        private readonly IServiceLocator _serviceLocator;
        private readonly NLog.Logger _logger;
        private readonly IOtherFirmwareCheckConsumer _consumer;

        /// <summary>
        /// Resolved from the service locator on every access rather than stored.
        /// </summary>
        private IEventAggregator Messenger { get { return _serviceLocator.Resolve<IEventAggregator>(); } }

        public OtherFirmwareChecker(IFirmwareManager firmwareManager, IServiceLocator serviceLocator, NLog.Logger logger, IOtherFirmwareCheckConsumer consumer)
        {
            _firmwareManager = firmwareManager;
            _serviceLocator = serviceLocator;
            _logger = logger;
            _consumer = consumer;
        }

        public void CheckForOtherFirmware()
        {
            _logger.Info("CheckForOtherFirmware");

            // The consumer's Loading flag keeps a check from starting while another check or
            // download is running.
            if (_consumer.Loading) return;

            var worker = new System.ComponentModel.BackgroundWorker();
            worker.DoWork += (sender, args) =>
            {
                args.Result = _firmwareManager.GetAllAvailableFirmwareListBlocking();
            };

            worker.RunWorkerCompleted += (sender, args) =>
            {
                try
                {
                    if (args.Error != null)
                    {
                        // The return inside try still runs the finally, so the overlay and Loading
                        // are cleared.
                        _serviceLocator.Resolve<ICoRoutineFactory>().InfoDialog(Properties.Resources.M1FirmwareCouldntReachServer).Execute();
                        return;
                    }

                    var fpList = args.Result as System.Collections.Generic.IEnumerable<IFirmwarePackage>;
                    if (fpList != null && fpList.Any())
                    {
                        // If the list is null, empty or holds only locally stored packages,
                        // control falls through to the up-to-date message.
                        if (fpList.Any(x => !x.LocallyAvailable)) //we have new versions available
                        {
                            SetPackages(fpList.Where(package => !package.LocallyAvailable));  
                            return;
                        }
                        
                    }
                    _serviceLocator.Resolve<ICoRoutineFactory>().InfoDialog(Properties.Resources.M1FirmwareUpdateUpToDate).Execute();
                }
                finally
                {
                    Messenger.Publish(new ShellOverlayHideMessage(ShellOverlay.Content));
                    _consumer.Loading = false;
                }
            };

            Messenger.Publish(new ShellOverlayShowMessage(ShellOverlay.Content));
            _consumer.Loading = true;
            worker.RunWorkerAsync();
        }

        public void SetPackages(System.Collections.Generic.IEnumerable<IFirmwarePackage> additionalPackages)
        {
            // Local packages come first and fetched ones are appended, then all are sorted by
            // version descending; entries found in additionalPackages by Contains are marked
            // Remote, and with null all are Local.
            System.Collections.Generic.IEnumerable<IFirmwarePackage> packages = _firmwareManager.GetLocalFirmwareList();
            if (additionalPackages != null)
            {
                packages = packages.Concat(additionalPackages);
            }

            _consumer.Packages = new BindableCollection<FirmwarePackageModel>(
                from package in packages orderby package.Version descending select new FirmwarePackageModel
                {
                    FirmwarePackage = package, Location = additionalPackages != null && additionalPackages.Contains(package) ? PackageLocation.Remote : PackageLocation.Local
                });
            _logger.Info(string.Format("Packages:{0}", _consumer.Packages.Count));
        }

        public void SelectItem(FirmwarePackageModel selectedFirmware)
        {
            // A local package goes straight to the consumer; a remote one needs confirmation and a
            // download first.
            if (selectedFirmware.Location == PackageLocation.Local)
            {
                _consumer.SelectFirmwarePackage(selectedFirmware.FirmwarePackage);
            }
            else
            {
                DownloadFirmwarePackage(selectedFirmware);
            }
        } 

        private void DownloadFirmwarePackage(FirmwarePackageModel firmwareModel)
        {
            _serviceLocator.Resolve<ICoRoutineFactory>().ConfirmationDialog(Properties.Resources.MessageM1FirmwareDownloadHeader, Properties.Resources.MessageM1FirmwareDownloadContent)
                .Execute(args =>
                    {
                        // A cancelled confirmation clears the consumer's selection and starts no
                        // download.
                        if (args.WasCancelled)
                        {
                            _consumer.SelectedFirmware = null;
                            return;
                        }

                        var worker = new System.ComponentModel.BackgroundWorker();
                        worker.DoWork += (sender, args1) =>
                        {
                            args1.Result = _firmwareManager.GetPackageBlocking(firmwareModel.FirmwarePackage);
                        };

                        worker.RunWorkerCompleted += (sender, args2) =>
                        {
                            try
                            {
                                if (args2.Error != null)
                                {
                                    _serviceLocator.Resolve<ICoRoutineFactory>().InfoDialog(Properties.Resources.M1FirmwareCouldntReachServer).Execute();
                                    return;
                                }

                                var package = args2.Result as IFirmwarePackage;
                                if (package != null)
                                {
                                    // Updating the existing model to Local means selecting it
                                    // again forwards it without another download.
                                    firmwareModel.FirmwarePackage = package;
                                    firmwareModel.Location = PackageLocation.Local;

                                    _consumer.SelectFirmwarePackage(firmwareModel.FirmwarePackage);
                                }
                            }
                            finally
                            {
                                Messenger.Publish(new ShellOverlayHideMessage(ShellOverlay.Content));
                                _consumer.Loading = false;
                            }
                        };

                        Messenger.Publish(new ShellOverlayShowMessage(ShellOverlay.Content));
                        _consumer.Loading = true;
                        worker.RunWorkerAsync();
                    });
        }

    }

    /// <summary>
    /// This class finds the newer FW if any available and uses the provided consumer to notify 
    /// what to do with them etc. This allowes me to leave a lot of logic out of the ViewModels.
    /// </summary>
    public class NewerFirmwareChecker
    {
        private readonly IFirmwareManager _firmwareManager;
        private readonly IServiceLocator _serviceLocator;
        private readonly NLog.Logger _logger;
        private readonly INewerFirmwareCheckConsumer _consumer;

        private IEventAggregator Messenger { get { return _serviceLocator.Resolve<IEventAggregator>(); } }

        public NewerFirmwareChecker(IFirmwareManager firmwareManager, IServiceLocator serviceLocator, NLog.Logger logger, INewerFirmwareCheckConsumer consumer)
        {
            _firmwareManager = firmwareManager;
            _serviceLocator = serviceLocator;
            _logger = logger;
            _consumer = consumer;
        }

        /// <summary>
        /// No Loading flag is read or set here; only the overlay marks the running check.
        /// </summary>
        public void CheckForNewerFirmware()
        {
            _logger.Info("CheckForNewerFirmware");
            var worker = new System.ComponentModel.BackgroundWorker();
            worker.DoWork += (sender, args) =>
            {
                args.Result = _firmwareManager.GetLatestRemoteFirmware();
            };

            worker.RunWorkerCompleted += (sender, args) =>
            {
                // Hidden first so that every branch below shows its dialog without the overlay.
                Messenger.Publish(new ShellOverlayHideMessage(ShellOverlay.Content));
                if (args.Error != null)
                {
                    Coroutine.BeginExecute(new MessengerInfoRoutine(Properties.Resources.M1FirmwareCouldntReachServer).GetEnumerator());
                    return;
                }

                var remotePackage = args.Result as IFirmwarePackage;
                // A null result means no remote firmware was reported, which is treated as up to
                // date.
                if (remotePackage == null)
                {
                    Coroutine.BeginExecute(new MessengerInfoRoutine(Properties.Resources.M1FirmwareUpdateUpToDate).GetEnumerator());
                    return;
                }
                if( (remotePackage != null ))
                {
                    // Offers the update when nothing is selected yet, the remote version is
                    // higher, or versions match and the remote build is later; for example,
                    // selected 3.1 and remote 3.1 built later gives a prompt, while remote 3.0
                    // falls through to the up-to-date message.
                    if(_consumer.SelectedUpdate == null
                        || remotePackage.Version > _consumer.SelectedUpdate.FirmwarePackage.Version
                        || (remotePackage.Version == _consumer.SelectedUpdate.FirmwarePackage.Version && remotePackage.BuildTime > _consumer.SelectedUpdate.FirmwarePackage.BuildTime))
                    {
                        var confirmationRoutine = new MessengerConfirmationRoutine(
                            Properties.Resources.M1FirmwareUpdateFoundHeader,
                            string.Format(Properties.Resources.M1FirmwareUpdateFoundMessage, remotePackage.Version, remotePackage.BuildTime.ToLocalTime()));

                        Coroutine.BeginExecute(confirmationRoutine.GetEnumerator(), null, (o, eventArgs) =>
                        {
                            // Only Yes starts the download; any other answer ends without a
                            // message.
                            if (confirmationRoutine.Result == MessageBoxResult.Yes)
                            {
                                DownloadFirmwareAsync(remotePackage);
                            }
                        });
                        return;
                    }
                }
                // Reached when the remote package is not newer than the current selection.
                Coroutine.BeginExecute(new MessengerInfoRoutine(Properties.Resources.M1FirmwareUpdateUpToDate).GetEnumerator());
            };

            Messenger.Publish(new ShellOverlayShowMessage(ShellOverlay.Content));
            worker.RunWorkerAsync();
        }

        private void DownloadFirmwareAsync(IFirmwarePackage remotePackage)
        {
            // The overlay is shown again for the download and hidden once on each completion path.
            var worker = new System.ComponentModel.BackgroundWorker();
            worker.DoWork += (sender, args) =>
            {
                args.Result = _firmwareManager.GetPackageBlocking(remotePackage);
            };

            worker.RunWorkerCompleted += (sender, args) =>
            {
                if(args.Error != null)
                {
                    // This branch hides the overlay itself because it returns before the
                    // try/finally below.
                    Messenger.Publish(new ShellOverlayHideMessage(ShellOverlay.Content));
                    Coroutine.BeginExecute(new MessengerInfoRoutine(Properties.Resources.M1FirmwareCouldntReachServer).GetEnumerator());
                    return;
                }

                try
                {
                    var package = args.Result as IFirmwarePackage;
                    // The new model's Location is left at the enum's default value.
                    if(package != null) _consumer.SelectedUpdate = new FirmwarePackageModel{FirmwarePackage = package};
                }
                finally
                {
                    Messenger.Publish(new ShellOverlayHideMessage(ShellOverlay.Content));
                }

                // A null result after a run without error reports an import failure; the overlay
                // is already hidden here.
                if(args.Result == null )
                {
                    Coroutine.BeginExecute(new MessengerErrorRoutine(Properties.Resources.M1FirmwareImportFailed).GetEnumerator());
                }
            };

            Messenger.Publish(new ShellOverlayShowMessage(ShellOverlay.Content));
            worker.RunWorkerAsync();
        }

    }
}
