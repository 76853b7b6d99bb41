/*
 * Backs the edit screen for one cloud service entry and drives a hub's firmware update from it.
 * SetData must run first: it stores the ICloudServiceViewModel, hands it to the registration
 * child, creates the one-second poll timer and, for a hub, starts a firmware check. Each firmware
 * response passes through ProcessFirmwareUpdateResponse, which stores the status, refreshes the
 * dependent Can properties and texts, shows up-to-date or error dialogs, and restarts the timer
 * while a download or install runs, so polling goes on until the state changes. Two flags record
 * which shell overlay is shown, so show and hide messages are published in pairs. Unregistration
 * runs a confirmation coroutine, then the unregister routine, whose completion message this class
 * also handles.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Timers;
using Caliburn.Micro;
using Caliburn.Micro.Extensions;
using Elronex.A2.Core.AlphaPersonalNetwork;
using Elronex.AlphaControl.Application.Coroutines;
using Elronex.AlphaControl.Application.Messages;
using Elronex.AlphaControl.Application.ViewModels.Dialogs;
using Elronex.AlphaControl.Application.ViewModels.Hub;
using Elronex.AlphaControl.Infrastructure.AlphaService.Cloud;
using Elronex.AlphaControl.Infrastructure.AlphaService.Hub;
using Elronex.AlphaControl.Infrastructure.IOP;
using Elronex.Device.Hub.Messages;
using Elronex.ServiceBus;
using Elronex.Library;
using Elronex.Library.Extensions;
using Elronex.AlphaControl.Application.ViewModels.Activities;
using Elronex.AlphaControl.Application.ViewModels.Cloud.Controls;
using Elronex.AlphaControl.Infrastructure.Persistence.Cloud;


namespace Elronex.AlphaControl.Application.ViewModels.Cloud
{
    [Export(typeof(ICloudServiceEditViewModel))]
    [PartCreationPolicy(CreationPolicy.NonShared)]

    public partial class CloudServiceEditViewModel : CloudServiceViewModelBase, ICloudServiceEditViewModel, IHandle<MessageHubPerformanceCompleted>, IHandle<MessageHubCloudRegistrationCompleted>
    {
        /// <summary>
        /// Set only by SetData; CloudService, OnActivate and OnDeactivate dereference it without a
        /// check, so SetData has to come before activation or any binding read.
        /// </summary>
        private ICloudServiceViewModel _currentCloudService;
        /// <summary>
        /// Child used for hub configuration. It is kept even while _hubDataAvailable is false, but
        /// HubEditViewModel exposes it only when that flag is true.
        /// </summary>
        private HubConfigurationEditViewModel _hubEditViewModel;
        private readonly IEventAggregator _messenger;
        /// <summary>
        /// Multiplied by 1000 in GetUpdateCheckTimer, so the value 1 gives a 1000 ms interval.
        /// </summary>
        private readonly int _updateCheckIntervalInSeconds = 1;
        /// <summary>
        /// Set from MessageHubPerformanceCompleted and cleared when HubEditViewModel is assigned
        /// null; gates whether the child is exposed.
        /// </summary>
        private bool _hubDataAvailable;
        /// <summary>
        /// Last status with result true. Null means no status yet, which disables every firmware
        /// command.
        /// </summary>
        private FirmwareUpdateResponse _firmwareUpdateStatus;
        /// <summary>
        /// Used as a one-shot poll: the Elapsed handler stops it first, and it is started again
        /// only while a download or install is in progress.
        /// </summary>
        private Timer _checkUpdateTimer;
        /// <summary>
        /// These two flags mirror the overlays this class has asked the shell to show;
        /// SetBusyOverlay hides one before showing the other, so through it at most one is true.
        /// </summary>
        private bool _busyOverlay;
        private bool _contentOverlay;

        /// <summary>
        /// Instruction of the request in flight, or null for a plain status request; cleared after
        /// every processed response.
        /// </summary>
        private FirmwareUpdateRequest.RequestInstruction? _currentFwInstruction;

        private bool _initializing; // once this is done, we'll show a dialog telling if we are up to date
        /// <summary>
        /// True only while the unregister confirmation is running; it disables
        /// NavigateToCloudUnRegistration.
        /// </summary>
        private bool unRegisterPending = false;

        private const string minSupportsNFPA2024Release = "1.21";

        /// <summary>
        /// Parsed again on each access; only its Major and Minor are used in the comparison.
        /// </summary>
        private static Version MinSupportsNFPA2024ReleaseVersion => Version.Parse(minSupportsNFPA2024Release);

        /// <summary>
        /// MEF builds the class through this constructor. The base receives null as its first
        /// argument, and the subscription starts here, so the Handle methods can run from
        /// construction until Dispose with disposing true. The registration child is created here
        /// because SetData uses it.
        /// </summary>
        [ImportingConstructor]
        public CloudServiceEditViewModel(IEventAggregator messenger, IServiceLocator serviceLocator) : base(null, serviceLocator)
        {
            _messenger = messenger;
            _messenger.Subscribe(this);

            CloudServiceRegisterViewModel = new CloudServiceRegisterViewModel(serviceLocator, messenger);
        }

        /// <summary>
        /// Both overlays are hidden first, so the shell is not left covered when the view goes
        /// away. The timer is stopped and its handler detached before it is disposed.
        /// </summary>
        public override void Dispose(bool disposing, bool disposed)
        {
            base.Dispose(disposing, disposed);

            UnsetBusyOverlay(ShellOverlay.Busy);
            UnsetBusyOverlay(ShellOverlay.Content);

            if (disposing)
            {
                _messenger.Unsubscribe(this);
            }

            if (_checkUpdateTimer != null)
            {
                _checkUpdateTimer.Stop();
                _checkUpdateTimer.Elapsed -= CheckUpdateTimer_Tick;
                TypeExtensions.SafeDispose(ref _checkUpdateTimer);
            }

            TypeExtensions.SafeDispose(ref _hubEditViewModel);

            if (CloudServiceRegisterViewModel != null)
            {
                CloudServiceRegisterViewModel.Dispose();
                CloudServiceRegisterViewModel = null;
            }
        }

        /// <summary>
        /// Build and Revision are ignored, so "1.21.5" counts as 1.21. Version.TryParse needs at
        /// least major.minor, so a release of "1" fails to parse.
        /// </summary>
        internal bool SupportsNFPA2024
        {
            get
            {
                Version firmwareVersion;
                if (Version.TryParse(FirmwareVersionRelease, out firmwareVersion))
                {
                    // Within the same major the minor must be at least the minimum, so for the
                    // constant "1.21" a firmware of 1.21, 1.22 or 2.0 gives true, while 1.20
                    // gives false. A release string that does not parse also gives false.
                    return firmwareVersion.Major > MinSupportsNFPA2024ReleaseVersion.Major || 
                        (firmwareVersion.Major == MinSupportsNFPA2024ReleaseVersion.Major && firmwareVersion.Minor >= MinSupportsNFPA2024ReleaseVersion.Minor);
                }
                return false;
            }
        }

        public bool HasCompanyName
        {
            // Null-safe through the ?. operator; a name made only of whitespace counts as no name.
            get { return !string.IsNullOrWhiteSpace(CloudService?.CustomerName); }
        }

        /// <summary>
        /// Read through the current view model each time rather than cached, so it follows
        /// whichever CloudService that object holds.
        /// </summary>
        public override CloudService CloudService
        {
            get { return this._currentCloudService.CloudService; }
        }

        public CloudServiceRegisterViewModel CloudServiceRegisterViewModel { get; set; }


        /// <summary>
        /// The getter returns null until a MessageHubPerformanceCompleted with Success arrives.
        /// Setting a non-null child leaves the flag unchanged, so a new child shows at once if an
        /// earlier read already succeeded.
        /// </summary>
        public HubConfigurationEditViewModel HubEditViewModel
        {
            get
            {
                return _hubDataAvailable ? this._hubEditViewModel : null;
            }
            set
            {
                this._hubEditViewModel = value;
                if (this._hubEditViewModel == null)
                {
                    this._hubDataAvailable = false;
                }
                NotifyOfPropertyChange(() => HubEditViewModel);
            }
        }

        public bool IsHub
        {
            get
            {
                // The null check covers a view model whose CloudService is null; the enum Equals
                // compares the device type.
                return CloudService != null && this.CloudService.DeviceType.Equals(CloudService.TypeOfDevice.Hub);
            }
        }

        /// <summary>
        /// Under Caliburn.Micro conventions, each Can property guards the action method of the same
        /// name.
        /// </summary>
        public bool CanGetHubFirmwareUpdateStatus => IsHub;

        public bool IsHubUpdateVisible => IsHub && HasFirmwareUpdateStatus;

        /// <summary>
        /// Each firmware command needs a hub and a valid status, then one state set: check on
        /// AVAILABLE or NOTAVAILABLE, download on AVAILABLE, install on DOWNLOADED, abort on ERROR.
        /// </summary>
        public bool CanCheckForNewHubFirmwareUpdate => IsHub && HasFirmwareUpdateStatus && 
                                                        FirmwareUpdateStatus.Status.IsIn(FirmwareUpdateResponse.ResponseStatus.AVAILABLE, 
                                                                                            FirmwareUpdateResponse.ResponseStatus.NOTAVAILABLE);

        public bool CanDownloadHubFirmwareUpdate => IsHub && HasFirmwareUpdateStatus &&
                                             FirmwareUpdateStatus.Status.IsIn(FirmwareUpdateResponse.ResponseStatus.AVAILABLE);

        public bool CanInstallHubFirmwareUpdate => IsHub && HasFirmwareUpdateStatus &&
                                                    FirmwareUpdateStatus.Status.IsIn(FirmwareUpdateResponse.ResponseStatus.DOWNLOADED);

        public bool CanAbortHubFirmwareUpdate => IsHub && HasFirmwareUpdateStatus &&
                                                     FirmwareUpdateStatus.Status.IsIn(FirmwareUpdateResponse.ResponseStatus.ERROR);

        /// <summary>
        /// Every property derived from the status has no change event of its own, so the setter
        /// raises them all. A new property that reads the status must be added to this list, or its
        /// bindings go stale.
        /// </summary>
        private FirmwareUpdateResponse FirmwareUpdateStatus
        {
            get { return this._firmwareUpdateStatus; }
            set
            {
                this._firmwareUpdateStatus = value;
                this.NotifyOfPropertyChange(() => IsHubUpdateVisible);
                this.NotifyOfPropertyChange(() => HubUpdateStatusText);
                this.NotifyOfPropertyChange(() => CanCheckForNewHubFirmwareUpdate);
                this.NotifyOfPropertyChange(() => CanDownloadHubFirmwareUpdate);
                this.NotifyOfPropertyChange(() => CanInstallHubFirmwareUpdate);
                this.NotifyOfPropertyChange(() => CanAbortHubFirmwareUpdate);
                this.NotifyOfPropertyChange(() => IsHubFirmwareUpdateProgress);
                this.NotifyOfPropertyChange(() => CanNavigateToCloudUnRegistration);
                this.NotifyOfPropertyChange(() => CanNavigateHubConfiguration);
                this.NotifyOfPropertyChange(() => IsHubFirmwareInstalling);
            }
        }

        private bool HasFirmwareUpdateStatus
        {
            // A response whose result is false, or whose StatusSpecified is false, counts the same
            // as no response.
            get { return FirmwareUpdateStatus != null && FirmwareUpdateStatus.result && FirmwareUpdateStatus.StatusSpecified; }
        }


        public bool IsHubFirmwareInstalling
        {
            get { return HasFirmwareUpdateStatus && FirmwareUpdateStatus.Status.Is(FirmwareUpdateResponse.ResponseStatus.INSTALLING); }
        }

        public string HubUpdateStatusText
        {
            get
            {
                if (HasFirmwareUpdateStatus)
                {
                    // Release and Build form a prefix with a trailing space: Release 3 and Build
                    // 12 give "3.12 ". A progress of 45 gives " [45%]", which is appended only for
                    // DOWNLOADING.
                    string release = FirmwareUpdateStatus.result && this.FirmwareUpdateStatus.Update != null ? string.Format("{0}.{1} ", this.FirmwareUpdateStatus.Update.Release, this.FirmwareUpdateStatus.Update.Build) : string.Empty;
                    string progress = FirmwareUpdateStatus.result && this.FirmwareUpdateStatus.Progress != null ? string.Format(" [{0}%]", FirmwareUpdateStatus.Progress.PercentDone) : string.Empty;
                    switch (this.FirmwareUpdateStatus.Status)
                    {
                        case FirmwareUpdateResponse.ResponseStatus.AVAILABLE:
                            return string.Format(Properties.Resources.HubFirmwareUpdateAvailable, release);
                        case FirmwareUpdateResponse.ResponseStatus.DOWNLOADING:
                            return string.Format(Properties.Resources.HubFirmwareUpdateDownloading, release) + progress;
                        case FirmwareUpdateResponse.ResponseStatus.DOWNLOADED:
                            return string.Format(Properties.Resources.HubFirmwareUpdateDownloaded, release);
                        case FirmwareUpdateResponse.ResponseStatus.INSTALLING:
                            return string.Format(Properties.Resources.HubFirmwareUpdateInstalling, release);
                    }
                }
                // NOTAVAILABLE, ERROR and any other status fall through to an empty text, as does
                // a missing status.
                return string.Empty;
            }
        }

        /// <summary>
        /// True while a download or install runs; used to block both navigation commands during an
        /// update.
        /// </summary>
        public bool IsHubFirmwareUpdateProgress
        {
            get
            {
                return HasFirmwareUpdateStatus && this.FirmwareUpdateStatus.Status.IsIn(
                    FirmwareUpdateResponse.ResponseStatus.DOWNLOADING,
                    FirmwareUpdateResponse.ResponseStatus.INSTALLING);
            }
        }


        /// <summary>
        /// _initializing is raised before anything else, so the first response does not open the
        /// up-to-date dialog. Setting the status to null disables all firmware commands until a
        /// response arrives.
        /// </summary>
        public void SetData(ICloudServiceViewModel cloudService)
        {
            _initializing = true;
            this._currentCloudService = cloudService;

            CloudServiceRegisterViewModel.SetData(cloudService);

            _checkUpdateTimer = GetUpdateCheckTimer();
            _checkUpdateTimer.Elapsed += CheckUpdateTimer_Tick;
            this.FirmwareUpdateStatus = null;
            if (IsHub)
            {
                CheckForNewHubFirmwareUpdate();
            }
            // An empty property name refreshes every binding on this view model.
            NotifyOfPropertyChange(string.Empty);
        }

        /// <summary>
        /// Attached in OnActivate and removed in OnDeactivate; any change on the cloud service view
        /// model refreshes all bindings here.
        /// </summary>
        void OnCloudServicePropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            NotifyOfPropertyChange(string.Empty);
        }

        /// <summary>
        /// Returns its argument unchanged; nothing from this view model is copied into it.
        /// </summary>
        public ICloudServiceViewModel GetData(ICloudServiceViewModel cloudService)
        {
            return cloudService;
        }


        public bool CanRegisterCloudAccess { get; set; }


        /// <summary>
        /// Hub configuration opens only after a valid firmware status and never during a download
        /// or install.
        /// </summary>
        public bool CanNavigateHubConfiguration => !IsHubFirmwareUpdateProgress && HasFirmwareUpdateStatus;

        public bool UnRegisterPending
        {
            get => unRegisterPending;
            set
            {
                unRegisterPending = value;
                NotifyOfPropertyChange(() => CanNavigateToCloudUnRegistration);
            }
        }

        /// <summary>
        /// Does not depend on a firmware status, unlike CanNavigateHubConfiguration, but is blocked
        /// during an update and while a confirmation is pending.
        /// </summary>
        public bool CanNavigateToCloudUnRegistration => !IsHubFirmwareUpdateProgress && !UnRegisterPending;

        public void NavigateToCloudRegistration()
        {
            // The flag is raised and announced before Show, so the guard is already true when the
            // registration child appears.
            CanRegisterCloudAccess = true;
            NotifyOfPropertyChange(() => CanRegisterCloudAccess);

            CloudServiceRegisterViewModel.Show();
        }

        public void NavigateToCloudUnRegistration()
        {
            // The Completed handler is attached before the coroutine starts, so the result cannot
            // be missed.
            HubConfigAcceptUnregisterRoutine routine = new HubConfigAcceptUnregisterRoutine();
            routine.Completed += OnUnregisterAccepted;

            // Raised before the coroutine starts, which disables the command at once and prevents
            // a second confirmation.
            UnRegisterPending = true;
            Coroutine.BeginExecute(routine.GetEnumerator());
        }

        private void OnUnregisterAccepted(object sender, ResultCompletionEventArgs e)
        {
            // The lifted comparison runs the unregister routine only when the args have the
            // expected type and WasCancelled is false. If WasCancelled is true, !true == true is
            // false. If e is another type, ?. yields null, and null == true is false.
            if (!(e as HubConfigAcceptUnregisterResultCompletionEventArgs)?.WasCancelled == true)
            {
                Coroutine.ExecuteAsync(ExecuteCloudConnectionUnRegisterRoutine().GetEnumerator());
            }

            // The unregister routine is only started asynchronously, so this flag covers the
            // confirmation phase alone.
            UnRegisterPending = false;
        }

        /// <summary>
        /// Caliburn.Micro runs the yielded routine and resumes here once it completes. The using
        /// disposes it when the enumeration ends.
        /// </summary>
        public IEnumerable<IResult> ExecuteCloudConnectionUnRegisterRoutine()
        {
            using (ICloudConnectionUnRegisterRoutine registerRoutine = CreateUnRegisterRoutine(_currentCloudService.CloudService.NetworkNode))
            {
                yield return registerRoutine;

                if (registerRoutine.Succeeded)
                {
                    // The model is updated and invalidated only on success, but the completion
                    // message goes out either way, carrying the outcome.
                    registerRoutine.UpdateCloudService(_currentCloudService.CloudService);
                    _currentCloudService.Invalidate();
                }

                // This class is subscribed, so its own Handle for this message refreshes
                // CloudService afterwards.
                _messenger.Publish(new MessageHubCloudRegistrationCompleted() { Success = registerRoutine.Succeeded });
            }
        }

        /// <summary>
        /// Virtual, so a derived class can supply a different unregister routine for the node.
        /// </summary>
        protected virtual ICloudConnectionUnRegisterRoutine CreateUnRegisterRoutine(string networkNode)
        {
            return new CloudConnectionUnRegisterRoutine(this._serviceLocator.Resolve<IAlphaPersonalNetworkService>(), networkNode);
        }

        public void NavigateHubConfiguration()
        {
            // A new child is built on each call and receives the data and the NFPA 2024 flag
            // before it is assigned.
            HubConfigurationEditViewModel viewModel = new HubConfigurationEditViewModel(this._messenger, _serviceLocator);
            viewModel.SetData(this._currentCloudService);
            viewModel.SupportsNFPA2024 = SupportsNFPA2024;
            HubEditViewModel = viewModel;

            // The read request goes out after the child is assigned, and the child stays hidden
            // until a successful MessageHubPerformanceCompleted arrives. Reading is allowed and
            // writing is not.
            this._messenger.Publish(new MessageHubPerformRead());
            this._messenger.Publish(new MessageHubConfigCanReadWrite() { HubConfigCanRead = true, HubConfigCanWrite = false });
        }

        /// <summary>
        /// Calls the base method directly, skipping this class's override. _currentFwInstruction is
        /// therefore left as it is, and no Content overlay is requested, so a poll tick during an
        /// update keeps the Busy overlay up.
        /// </summary>
        public void GetHubFirmwareUpdateStatus()
        {
            base.SendFirmwareUpdateRequest(null);
        }

        /// <summary>
        /// Sends DOWNLOAD only after the user confirms; a cancelled dialog sends nothing.
        /// </summary>
        public void DownloadHubFirmwareUpdate()
        {
            _serviceLocator.Resolve<ICoRoutineFactory>().ConfirmationDialog(
                Properties.Resources.MessageDownloadHubFirmwareHeader,
                Properties.Resources.MessageDownloadHubFirmwareDescription,
                ConfirmationDialogIcon.Question).Execute(args =>
                    {
                        if (!args.WasCancelled)
                        {
                            SendFirmwareUpdateRequest(FirmwareUpdateRequest.RequestInstruction.DOWNLOAD);
                        }
                    });
        }

        /// <summary>
        /// Same confirmation pattern as the download, ending with INSTALL.
        /// </summary>
        public void InstallHubFirmwareUpdate()
        {
            _serviceLocator.Resolve<ICoRoutineFactory>().ConfirmationDialog(
                Properties.Resources.MessageInstallHubFirmwareHeader,
                Properties.Resources.MessageInstallHubFirmwareDescription,
                ConfirmationDialogIcon.Question).Execute(args =>
                    {
                        if (!args.WasCancelled)
                        {
                            SendFirmwareUpdateRequest(FirmwareUpdateRequest.RequestInstruction.INSTALL);
                        } 
                    });            
        }

        /// <summary>
        /// Sent without confirmation; its guard allows it only in the ERROR state.
        /// </summary>
        public void AbortHubFirmwareUpdate()
        {
            SendFirmwareUpdateRequest(FirmwareUpdateRequest.RequestInstruction.ABORT);
        }

        /// <summary>
        /// Setting _closing makes response processing, timer ticks and SetBusyOverlay return early.
        /// Only the Busy overlay is hidden here.
        /// </summary>
        public void Reset()
        {
            _closing = true;
            if (_checkUpdateTimer != null)
            {
                _checkUpdateTimer.Stop();
            }
            UnsetBusyOverlay(ShellOverlay.Busy);
        }

        public void Handle(MessageHubPerformanceCompleted message)
        {
            // Notifies only when availability actually changes, so repeated messages with the same
            // result do nothing.
            if (this._hubDataAvailable != message.Success)
            {
                this._hubDataAvailable = message.Success;
                NotifyOfPropertyChange(() => HubEditViewModel);
            }
        }

        public void Handle(MessageHubCloudRegistrationCompleted message)
        {
            // Refreshes CloudService bindings after any registration or unregistration outcome,
            // including this class's own.
            NotifyOfPropertyChange(() => CloudService);
        }

        /// <summary>
        /// Pairs with OnActivate by detaching the same handler. It also disposes the base's service
        /// bus and the hub child.
        /// </summary>
        protected override void OnDeactivate(bool close)
        {
            base.OnDeactivate(close);
            this._currentCloudService.PropertyChanged -= OnCloudServicePropertyChanged;
            TypeExtensions.SafeDispose(ref this._serviceBus);
            TypeExtensions.SafeDispose(ref this._hubEditViewModel);
        }

        protected override void OnViewLoaded(object view)
        {
            base.OnViewLoaded(view);
        }

        /// <summary>
        /// Needs SetData first because it dereferences _currentCloudService.
        /// </summary>
        protected override void OnActivate()
        {
            base.OnActivate();
            this._currentCloudService.PropertyChanged += OnCloudServicePropertyChanged;
            NotifyOfPropertyChange(string.Empty);
        }

        /// <summary>
        /// The instruction is recorded before the request, so the response handler can tell an
        /// explicit CHECK from a poll. Showing Content also hides Busy if it is shown.
        /// </summary>
        protected override void SendFirmwareUpdateRequest(FirmwareUpdateRequest.RequestInstruction? instruction)
        {
            _currentFwInstruction = instruction;
            SetBusyOverlay(ShellOverlay.Content);
            base.SendFirmwareUpdateRequest(instruction);
        }

        protected override void ProcessFirmwareUpdateResponse(IMessageArgs args, FirmwareUpdateResponse response)
        {    
            if (_closing)
            {
                return;
            }
            // Captured before the status is replaced, so it reflects the state before this
            // response.
            bool wasBusy = HasFirmwareUpdateStatus && FirmwareUpdateStatus.Status.IsIn(
                                                                FirmwareUpdateResponse.ResponseStatus.DOWNLOADING,
                                                                FirmwareUpdateResponse.ResponseStatus.INSTALLING);
            if (response != null && response.result)
            {
                // The status is stored first, so the handlers below see the new response.
                FirmwareUpdateStatus = response;
                HandleHubFirmwareUpToDate();
                HandleHubFirmwareUpdateErrorResponse();
                HandleFirmwareUpdateDownloadingAndInstallingStates();
                HubFirmwareVersionFromResponse(response);
            }
            else
            {
                // While an update was running, polling continues with the previous status.
                HandleFirmwareUpdateDownloadingAndInstallingStates();
            }
            // Busy is hidden when an update was running and has now stopped; otherwise Content is
            // hidden. For example, DOWNLOADING followed by DOWNLOADED hides Busy. AVAILABLE
            // followed by DOWNLOADING selects Content, which is already hidden because Busy
            // replaced it.
            ShellOverlay overlayType = wasBusy && 
                (!HasFirmwareUpdateStatus || 
                    !FirmwareUpdateStatus.Status.IsIn(FirmwareUpdateResponse.ResponseStatus.DOWNLOADING,
                                                      FirmwareUpdateResponse.ResponseStatus.INSTALLING)) ? ShellOverlay.Busy : ShellOverlay.Content;
            UnsetBusyOverlay(overlayType);
            // Both are cleared after every response, so later polls are never read as a CHECK or
            // as the first load.
            _currentFwInstruction = null;
            _initializing = false;
        }

        /// <summary>
        /// Forms the polling loop: the tick stops the timer and requests a status, and the response
        /// calls this method again. The loop ends once the state leaves DOWNLOADING and INSTALLING,
        /// or once closing begins.
        /// </summary>
        private void HandleFirmwareUpdateDownloadingAndInstallingStates()
        {
            if (HasFirmwareUpdateStatus && 
                    FirmwareUpdateStatus.Status.IsIn(
                        FirmwareUpdateResponse.ResponseStatus.DOWNLOADING,
                        FirmwareUpdateResponse.ResponseStatus.INSTALLING) && !_closing)
            {
                SetBusyOverlay(ShellOverlay.Busy);
                _checkUpdateTimer.Start();
            }
        }

        private void HandleHubFirmwareUpToDate()
        {
            // The first response after SetData is suppressed by _initializing. The "up to date"
            // dialog appears only for a later explicit CHECK that comes back NOTAVAILABLE.
            if (!_initializing && _currentFwInstruction == FirmwareUpdateRequest.RequestInstruction.CHECK &&
                    FirmwareUpdateStatus.Status.Is(FirmwareUpdateResponse.ResponseStatus.NOTAVAILABLE))
            {
                _serviceLocator.Resolve<ICoRoutineFactory>().InfoDialog(Properties.Resources.MessageHubFirmwareUpToDate).Execute();
            }
        }

        /// <summary>
        /// With an ERROR status, the error code chooses the message; OTHER_ERROR, CONNECTION_ERROR
        /// and unknown codes show nothing, and a missing code uses the unknown-error text. With any
        /// other status, a CONNECTION_ERROR shows an info routine instead.
        /// </summary>
        private void HandleHubFirmwareUpdateErrorResponse()
        {
            if (HasFirmwareUpdateStatus)
            {
                if (this.FirmwareUpdateStatus.Status == FirmwareUpdateResponse.ResponseStatus.ERROR)
                {
                    string message;
                    if (FirmwareUpdateStatus.ErrorSpecified)
                    {
                        switch (FirmwareUpdateStatus.Error)
                        {
                            case FirmwareUpdateResponse.ResponseError.DOWNLOAD_ERROR:
                                message = Properties.Resources.MessageHubFirmwareDownloadErrorDescription;
                                break;
                            case FirmwareUpdateResponse.ResponseError.SERVICE_ERROR:
                                message = Properties.Resources.MessageHubFirmwareServiceErrorDescription;
                                break;
                            case FirmwareUpdateResponse.ResponseError.UPDATE_ERROR:
                                message = Properties.Resources.MessageHubFirmwareUpdateErrorDescription;
                                break;
                            case FirmwareUpdateResponse.ResponseError.OTHER_ERROR:
                            case FirmwareUpdateResponse.ResponseError.CONNECTION_ERROR:
                                return;
                            default:
                                return;
                        }
                    }
                    else
                    {
                        message = Properties.Resources.MessageHubFirmwareUnknownErrorDescription;
                    }
                    Coroutine.BeginExecute(
                        new MessengerErrorRoutine(Properties.Resources.MessageHubFirmwareUpdateErrorHeader, message).GetEnumerator());
                }
                else if (this.FirmwareUpdateStatus.ErrorSpecified &&
                    this.FirmwareUpdateStatus.Error == FirmwareUpdateResponse.ResponseError.CONNECTION_ERROR)
                {
                    string message = Properties.Resources.MessageHubFirmwareConnectionErrorDescription;
                    Coroutine.BeginExecute(new MessengerInfoRoutine(message).GetEnumerator());
                }
            }
        }

        /// <summary>
        /// A new timer is created on each SetData call, with the interval in milliseconds.
        /// </summary>
        private Timer GetUpdateCheckTimer()
        {
            return new Timer(_updateCheckIntervalInSeconds * 1000);
        }

        /// <summary>
        /// Stopping first keeps the timer from firing again while a status request is in flight. A
        /// System.Timers.Timer with no SynchronizingObject raises Elapsed on a thread-pool thread.
        /// </summary>
        private void CheckUpdateTimer_Tick(object sender, EventArgs e)
        {
            _checkUpdateTimer.Stop();
            if (_closing)
            {
                return;
            }
            GetHubFirmwareUpdateStatus();
        }

        /// <summary>
        /// Does nothing once closing. Switching overlay type hides the other one first, and the
        /// flags prevent a second show message for an overlay that is already shown.
        /// </summary>
        private void SetBusyOverlay(ShellOverlay overlayType)
        {
            if (_closing)
            {
                return;
            }
            switch (overlayType)
            {
                case ShellOverlay.Busy:
                    if (_contentOverlay)
                    {
                        _messenger.Publish(new ShellOverlayHideMessage(ShellOverlay.Content));
                        _contentOverlay = false;
                    }
                    if (!_busyOverlay)
                    {
                        _messenger.Publish(new ShellOverlayShowMessage(ShellOverlay.Busy));                       
                        _busyOverlay = true;                       
                    }
                    break;

                case ShellOverlay.Content:
                    if (_busyOverlay)
                    {
                        _messenger.Publish(new ShellOverlayHideMessage(ShellOverlay.Busy));
                        _busyOverlay = false;
                    }
                    if (!_contentOverlay)
                    {
                        _messenger.Publish(new ShellOverlayShowMessage(ShellOverlay.Content));
                        _contentOverlay = true;                      
                    }
                    break;
            }
        }

        /// <summary>
        /// Unlike SetBusyOverlay, it ignores _closing, so Reset and Dispose can still remove
        /// overlays. A hide is published only if the matching flag says the overlay is shown.
        /// </summary>
        private void UnsetBusyOverlay(ShellOverlay overlayType)
        {
            switch (overlayType)
            {
                case ShellOverlay.Busy:
                    if (_busyOverlay)
                    {
                        _messenger.Publish(new ShellOverlayHideMessage(ShellOverlay.Busy));
                        _busyOverlay = false;
                    }
                    break;

                case ShellOverlay.Content:
                    if (_contentOverlay)
                    {
                        _messenger.Publish(new ShellOverlayHideMessage(ShellOverlay.Content));
                        _contentOverlay = false;
                    }
                    break;
            }
        }
    }
}
