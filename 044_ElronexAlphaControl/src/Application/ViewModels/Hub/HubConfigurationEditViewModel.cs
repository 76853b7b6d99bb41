/*
 * Edits a hub's configuration over the service bus and reports the outcome through the event
 * aggregator. A read sends a request to the hub node derived from the current cloud service's
 * network node. A successful reply replaces the model, the LTE flag and the pressure-threshold
 * fields. A write first runs a computer-name acceptance coroutine, and only once that completes
 * without cancellation does it send the config, date and pressure thresholds. A self-restarting
 * timer polls the hub for Wi-Fi networks in the background. The shell overlay is shown around each
 * exchange, and `CanWrite` plus `MessageHubConfigCanReadWrite` tell other views when a write is
 * allowed. `SetData` supplies the cloud service whose node every request targets.
 */
using Elronex.Device.Hub.Messages;
using System;
using System.Collections.Generic;
using System.Linq;
using Elronex.ServiceBus;
using Caliburn.Micro;
using System.ComponentModel.Composition;
using Elronex.A2.Core.AlphaPersonalNetwork;
using System.ComponentModel;
using Elronex.AlphaControl.Application.ViewModels.Cloud;
using Elronex.AlphaControl.Infrastructure.AlphaService.Cloud;
using Elronex.AlphaControl.Application.Messages;
using Elronex.AlphaControl.Domain.Models;
using Elronex.AlphaControl.Properties;
using System.Text;
using Elronex.AlphaControl.Application.Coroutines;
using Elronex.Library.Licensing;
using System.Timers;
using Elronex.Library.Extensions;
using Elronex.AlphaService.Contracts;
using Elronex.AlphaService.Database;
using Elronex.Library;


namespace Elronex.AlphaControl.Application.ViewModels.Hub {
    public class HubConfigurationEditViewModel : ViewModelBase, IHubConfigurationEditViewModel, ICloudServicePageViewModel,
                                                         IHandle<MessageHubPerformRead>,
                                                         IHandle<MessageHubPerformWrite> {
        #region Fields

        /// <summary>
        /// The timer is stopped on each tick and restarted only when the scan reply is handled, so
        /// this is the pause between a finished scan and the next request, not a fixed period.
        /// </summary>
        private const int WIFI_SCAN_REFRESH_INTERVAL_IN_MSEC = 5000;
        private readonly IServiceLocator _serviceLocator;
        private ICloudServiceViewModel _currentCloudService;
        private ServiceBus.IServiceBus _serviceBus;
        private readonly IEventAggregator _messenger;
        private HubConfigurationModel _hubConfiguration;
        /// <summary>
        /// Starts true, so `CanWrite` stays false until a successful read hides the overlay.
        /// </summary>
        private bool _isOverlayVisible = true;
        /// <summary>
        /// Replaced with a new sorted list on each scan reply rather than changed in place.
        /// </summary>
        private IList<WifiInfo> _availableWifis = new List<WifiInfo>();
        private Timer _timerWifiScan;
        private PressureThresholdCompliance _pressureThresholdCompliance;
        /// <summary>
        /// Overwritten by read replies and reset whenever compliance is switched to NFPA.
        /// </summary>
        private PressureThresholdNfpaAlarm _pressureThresholdNfpaAlarm = PressureThresholdNfpaAlarm.High;
        /// <summary>
        /// Set once from the license region code. It picks the EN/UK threshold sent on write and
        /// the argument of the initial model.
        /// </summary>
        private readonly bool isUK;

        #endregion

        #region C'Tors

        [ImportingConstructor]
        public HubConfigurationEditViewModel(IEventAggregator messenger, IServiceLocator serviceLocator) {
            _serviceLocator = serviceLocator;
            _messenger = messenger;
            var license = _serviceLocator.Resolve<IAlphaControlLicense>().Regioncode;
            isUK = license.Equals(Regioncodes.EN_UK);
            // Placeholder model until the first successful read replaces it through the
            // `HubConfiguration` setter.
            _hubConfiguration = new HubConfigurationModel(!isUK);
            // Routes `MessageHubPerformRead` and `MessageHubPerformWrite` to the `Handle` methods;
            // `Dispose` unsubscribes.
            _messenger.Subscribe(this);
            _timerWifiScan = new Timer(WIFI_SCAN_REFRESH_INTERVAL_IN_MSEC);
            _timerWifiScan.Elapsed += WifiScanTimerElapsed;
            // Scanning begins on construction, so the first request goes out about 5 s later.
            _timerWifiScan.Start();
            // Only the ANSI region starts on NFPA; every other region, UK included, starts on EN.
            _pressureThresholdCompliance = license.Equals(Regioncodes.ANSI) ? PressureThresholdCompliance.Nfpa : PressureThresholdCompliance.En;

        }

        #endregion

        /// <summary>
        /// The timer is stopped and its handler detached before disposal. The scan reply's
        /// `finally` checks the field for null before restarting it.
        /// </summary>
        public override void Dispose(bool disposing, bool disposed) {
            base.Dispose(disposing, disposed);
            if (disposing) {
                if (_timerWifiScan != null) {
                    _timerWifiScan.Stop();
                    _timerWifiScan.Elapsed -= WifiScanTimerElapsed;
                    TypeExtensions.SafeDispose(ref _timerWifiScan);
                }
                _messenger.Unsubscribe(this);
            }
        }

        /// <summary>
        /// Read only when compliance switches to NFPA, to choose the alarm level it resets to.
        /// </summary>
        public bool SupportsNFPA2024 { get; set; }

        #region IHubConfigurationEditViewModel Properties

        public PressureThresholdCompliance PressureThresholdCompliance {
            get => _pressureThresholdCompliance;
            set {
                // Setting the same value does nothing, so the alarm level is not reset.
                if (PressureThresholdCompliance == value) return;
                _pressureThresholdCompliance = value;
                
                // Switching to NFPA resets the alarm level to Nfpa2024 when NFPA 2024 is
                // supported, and to High otherwise.
                if (PressureThresholdCompliance == PressureThresholdCompliance.Nfpa)
                    PressureThresholdNfpaAlarm = SupportsNFPA2024 ? PressureThresholdNfpaAlarm.Nfpa2024 : PressureThresholdNfpaAlarm.High;
                // The alarm reset above notifies before compliance itself does.
                NotifyOfPropertyChange(() => PressureThresholdCompliance);
            }
        }

        public PressureThresholdNfpaAlarm PressureThresholdNfpaAlarm {
            get => _pressureThresholdNfpaAlarm;
            set {
                if (PressureThresholdNfpaAlarm == value) return;
                // Choosing Low needs confirmation. The field changes only if the dialog is
                // accepted, but notification always fires so a cancelled choice snaps the UI back.
                if (value == PressureThresholdNfpaAlarm.Low) {
                    // The dialog result arrives later in the callback. The setter returns before
                    // the user answers, so the bound value stays unchanged until then.
                    _serviceLocator.Resolve<ICoRoutineFactory>().ConfirmationDialog(null, Resources.PressureThresholdComplianceLowPressureWarning)
                                   .Execute(args => {
                                                if (!args.WasCancelled) _pressureThresholdNfpaAlarm = value;
                                                NotifyOfPropertyChange(() => PressureThresholdNfpaAlarm);

                                            });
                } else {
                    _pressureThresholdNfpaAlarm = value;
                    NotifyOfPropertyChange(() => PressureThresholdNfpaAlarm);
                }
            }
        }

        /// <summary>
        /// The view refreshes only through the notification raised after each scan.
        /// </summary>
        public IEnumerable<WifiInfo> AvailableWifis {
            get {
                return _availableWifis;
            }
            
        }

        /// <summary>
        /// Set only in `ProcessReadResponse`, which notifies by name because the setter is private
        /// and silent.
        /// </summary>
        public bool IsLteSettingVisible { get; private set; }

        /// <summary>
        /// Notifies on every set, even an unchanged value. `CanWrite` depends on this but is
        /// republished only where the code calls `SendCanReadWrite`.
        /// </summary>
        public bool IsOverlayVisible {
            get { return _isOverlayVisible; }
            set {
                _isOverlayVisible = value;
                NotifyOfPropertyChange(() => IsOverlayVisible);
            }
        }

        /// <summary>
        /// Reads through the cloud service supplied by `SetData`.
        /// </summary>
        public CloudService CloudService {
            get { return _currentCloudService.CloudService; }
        }

        /// <summary>
        /// Moves the `PropertyChanged` subscription from the old model to the new one, so only
        /// edits on the current model re-evaluate `CanWrite`.
        /// </summary>
        public HubConfigurationModel HubConfiguration {
            get { return _hubConfiguration; }
            set {
                if (_hubConfiguration != null) {
                    _hubConfiguration.PropertyChanged -= HubConfiguration_PropertyChanged;
                }
                _hubConfiguration = value;
                NotifyOfPropertyChange(() => HubConfiguration);
                if (_hubConfiguration != null) {
                    _hubConfiguration.PropertyChanged += HubConfiguration_PropertyChanged;
                }
                NotifyOfPropertyChange(() => CanWrite);
                SendCanReadWrite(true);
            }
        }

        /// <summary>
        /// Any model change, such as one that alters `HasErrors`, republishes whether writing is
        /// possible.
        /// </summary>
        void HubConfiguration_PropertyChanged(object sender, PropertyChangedEventArgs e) {
            NotifyOfPropertyChange(() => CanWrite);
            SendCanReadWrite(true);
            
        }

        /// <summary>
        /// Resolved anew on each access.
        /// </summary>
        public IAlphaPersonalNetworkService AlphaPersonalNetworkService {
            get { return _serviceLocator.Resolve<IAlphaPersonalNetworkService>(); }
        }

        #endregion

        #region IHubConfigurationEditViewModel Methods

        public void SetData(ICloudServiceViewModel cloudService) {
            _currentCloudService = cloudService;
            // An empty property name tells bindings that every property may have changed.
            NotifyOfPropertyChange(string.Empty);
        }

        /// <summary>
        /// Uses a 30 s wait. `ProcessReadResponse` hides the overlay again and treats a null reply
        /// as a failed connection.
        /// </summary>
        public void GetHubSettings() {
           
             _messenger.Publish(new ShellOverlayShowMessage(ShellOverlay.Content));

            
            ServiceBus.Message
                      .To(GetTargetNodeName())
                      .Await<HubConfigReadResponse>(TimeSpan.FromSeconds(30))
                      .ExecuteAsync(ProcessReadResponse)
                      .Send(new HubConfigReadRequest());
        }
        


        /// <summary>
        /// Every occurrence of the mobile endpoint name in the cloud service's node name is
        /// replaced with the hub endpoint name. This is the address of all read, write and scan
        /// requests.
        /// </summary>
        private string GetTargetNodeName() {            // convert mobile to hub
            return _currentCloudService.CloudService.NetworkNode.Replace(ServiceBusEndPointNames.Mobile, ServiceBusEndPointNames.Hub);
        }

        /// <summary>
        /// Nothing is sent here; the request goes out from `OnWriteHubSettings` once the coroutine
        /// completes.
        /// </summary>
        public void WriteHubSettings() {
            var acceptComputerNameRoutine = new HubConfigAcceptComputerNameRoutine();
            acceptComputerNameRoutine.Completed += OnWriteHubSettings;
            Coroutine.BeginExecute(acceptComputerNameRoutine.GetEnumerator());                     
        } 

        private void OnWriteHubSettings(object sender, ResultCompletionEventArgs e) {
            var resultCompletion = e as HubConfigAcceptComputerNameResultCompletionEventArgs;
            // On cancellation, or args of another type, no overlay is shown and nothing is sent.
            if (resultCompletion == null || resultCompletion.WasCancelled) return;

            _messenger.Publish(new ShellOverlayShowMessage(ShellOverlay.Content));


            // Waits 5 s. The hub is asked to restart only when the chosen action is Now. The EN/UK
            // threshold is `HighUk` for the UK license and `LowNonUk` otherwise.
            ServiceBus.Message
                .To(GetTargetNodeName())
                .Await<HubConfigWriteResponse>(TimeSpan.FromSeconds(5))
                .ExecuteAsync((args, response) => ProcessWriteResponse(response, resultCompletion.Action))
                .Send(new HubConfigWriteRequest { 
                    restart = resultCompletion.Action.Equals(HubConfigAcceptComputerNameAction.Now), 
                    config = HubConfiguration.ConfigToProto(), 
                    date = HubConfiguration.DateToProto(),
                    pressureThreshold = new HubConfigurationPressureThreshold() {
                        compliance = (_pressureThresholdCompliance.Equals(PressureThresholdCompliance.En)) ? HubConfigurationPressureThreshold.Compliance.EN : HubConfigurationPressureThreshold.Compliance.NFPA,
                        npfaThreshold = GetNfpaThreshold(),
                        enUkThreshold = (isUK) ? HubConfigurationPressureThreshold.EnUkThreshold.HighUk : HubConfigurationPressureThreshold.EnUkThreshold.LowNonUk
                    }});

        }

        /// <summary>
        /// Any alarm level not handled here is sent as High.
        /// </summary>
        private HubConfigurationPressureThreshold.NfpaThreshold GetNfpaThreshold() {
            // Reads the field, so a Low choice cancelled in the confirmation dialog is not sent.
            switch (_pressureThresholdNfpaAlarm) {
                case PressureThresholdNfpaAlarm.Low: return HubConfigurationPressureThreshold.NfpaThreshold.Low;
                case PressureThresholdNfpaAlarm.Nfpa2024: return HubConfigurationPressureThreshold.NfpaThreshold.Nfpa2024;
                default: return HubConfigurationPressureThreshold.NfpaThreshold.High;
            }


        }

        #endregion

        #region Response Handling

        /// <summary>
        /// A non-null reply always updates the pressure thresholds and hides this view's overlay.
        /// The model is replaced only when `result` is true.
        /// </summary>
        private void ProcessReadResponse(IMessageArgs args, HubConfigReadResponse response) {
            if (response != null) {
                if (response.result) {
                    HubConfiguration = new HubConfigurationModel(response.info, response.config, response.date, false);
                }

                // The short-circuit means `response.info` is read only when the read succeeded.
                IsLteSettingVisible = response.result && response.info.support_lte;
                NotifyOfPropertyChange("IsLteSettingVisible");
                
                ProcessPressureThreshold(response);

                // Hiding the overlay is what lets `CanWrite` become true.
                IsOverlayVisible = false;
            }

            _messenger.Publish(new ShellOverlayHideMessage(ShellOverlay.Content));

            // On failure the overlay comes back, which blocks writing until a later read succeeds.
            if (response == null || !response.result) {
                Coroutine.BeginExecute(new MessengerErrorRoutine(Resources.HubConfigMessageConnectionFailed).GetEnumerator());
                IsOverlayVisible = true;
            }

            // `Success` reflects only that a reply arrived, so a reply with `result` false still
            // reports true.
            _messenger.Publish(new MessageHubPerformanceCompleted {Success = (response != null)});
            SendCanReadWrite(true);
        }

        private void ProcessPressureThreshold(HubConfigReadResponse response) {
            // Without threshold data the current settings are kept.
            if (response.pressureThreshold != null) {

                // Fields are set directly here, which skips the setter side effects: the NFPA
                // default reset and the Low confirmation.
                _pressureThresholdCompliance = response.pressureThreshold.compliance.Equals(HubConfigurationPressureThreshold.Compliance.EN)
                        ? PressureThresholdCompliance.En : PressureThresholdCompliance.Nfpa;

                // A threshold value not listed here leaves the alarm level unchanged.
                switch (response.pressureThreshold.npfaThreshold) {
                    case HubConfigurationPressureThreshold.NfpaThreshold.Low:
                        _pressureThresholdNfpaAlarm = PressureThresholdNfpaAlarm.Low;
                        break;
                    case HubConfigurationPressureThreshold.NfpaThreshold.Nfpa2024:
                        _pressureThresholdNfpaAlarm = PressureThresholdNfpaAlarm.Nfpa2024;
                        break;
                    case HubConfigurationPressureThreshold.NfpaThreshold.High:
                        _pressureThresholdNfpaAlarm = PressureThresholdNfpaAlarm.High;
                        break;
                }
                NotifyOfPropertyChange("PressureThresholdCompliance");
                NotifyOfPropertyChange("PressureThresholdNfpaAlarm");
            }
        }

        /// <summary>
        /// Every shown call passes true; write permission comes from `CanWrite` at publish time.
        /// </summary>
        private void SendCanReadWrite(bool canRead) {
            _messenger.Publish(new MessageHubConfigCanReadWrite() {HubConfigCanRead = canRead, HubConfigCanWrite = CanWrite});
        }

        private void ProcessWriteResponse(HubConfigWriteResponse response, HubConfigAcceptComputerNameAction action) {
            _messenger.Publish(new ShellOverlayHideMessage(ShellOverlay.Content));

            if (response != null && !response.result) {
                StringBuilder builder = new StringBuilder();

                // Builds one line per error message, followed by tab-indented lines for its field
                // errors.
                foreach (HubConfigWriteResponseError error in response.errors) {
                    builder.AppendLine(error.message);
                    foreach (HubConfigWriteResponseErrorField field in error.fields) {
                        // Only the last dot-separated segment of the field path is shown, so
                        // `a.b.c` is listed as `c`.
                        builder.AppendLine(string.Format("\t {0} \t {1}", field.field.Split(new string[] { "." }, StringSplitOptions.RemoveEmptyEntries).Last(),field.error));                        
                    }
                }
                Coroutine.BeginExecute(new MessengerErrorRoutine(Resources.HubConfigMessageConnectionFailed, builder.ToString()).GetEnumerator());
                IsOverlayVisible = true;
                _messenger.Publish(new MessageHubPerformanceCompleted { Success = false });
            } else {
                // Commits the edits to the model, then tells the user about the restart.
                // `MessageHubRemoved` is published and the overlay stays visible, so no further
                // write can start.
                HubConfiguration.Commit();
                Coroutine.BeginExecute(new MessengerInfoRoutine(Resources.HubConfigMessageRestartHeader, Resources.HubConfigMessageRestartContent).GetEnumerator());
                IsOverlayVisible = true;

                _messenger.Publish(new MessageHubRemoved());
                _messenger.Publish(new MessageHubPerformanceCompleted {Success = true});
            }
        }

        #endregion
      
        #region Overrides of ViewModelBase


        /// <summary>
        /// Returns its argument unchanged.
        /// </summary>
        public ICloudServiceViewModel GetData(ICloudServiceViewModel cloudService) {
            return cloudService;
        }

        #endregion


        /// <summary>
        /// Needs the overlay hidden, a model present and no validation errors.
        /// </summary>
        public bool CanWrite {
            get {
                return !IsOverlayVisible && HubConfiguration != null && HubConfiguration.HasErrors == false;
            }
        }

        /// <summary>
        /// Created once on first use and named after this instance's runtime type.
        /// </summary>
        private ServiceBus.IServiceBus ServiceBus {
            get {
                return _serviceBus ??
                       (_serviceBus = ServiceLocator.Instance.Resolve<IAlphaPersonalNetworkService>().Create(GetType().ToString()));
            }
        }

        private void WifiScanTimerElapsed(object sender, ElapsedEventArgs e) {
            // Stopping first means only one scan is in flight; the `finally` below restarts the
            // timer.
            _timerWifiScan.Stop();
            
            ServiceBus.Message
                .To(GetTargetNodeName())
                .Await<WifiScanResponse>(TimeSpan.FromSeconds(30))
                .ExecuteAsync((args, response) => {
                    try {
                        // With no reply or no list the previous networks are kept, and the timer
                        // still restarts.
                        if (response?.wifisAvailable == null)
                            return;

                        // Drops the hub's own access-point SSID, compared case-insensitively, then
                        // sorts by SSID.
                        IEnumerable<WifiInfo> filterWifis = (HubConfiguration != null)
                            ? response.wifisAvailable.Where(
                                    i => !i.ssid.Equals(HubConfiguration.AccessPointSsid, StringComparison.OrdinalIgnoreCase))
                            : response.wifisAvailable;

                        _availableWifis = filterWifis.OrderBy(i => i.ssid).ToList();
                        // Captured before the list notification, so the value written back is the
                        // selection from before the refresh.
                        var clientModeSsid = HubConfiguration.ClientModeSsid;
                        NotifyOfPropertyChange(() => AvailableWifis);
                        //HACK to trigger the Binding on the display dropdown.
                        HubConfiguration.ClientModeSsid = clientModeSsid;
                        //End HACK
                    }
                    catch {
                    }
                    finally {           // start the timer after the async query ended, it will be only then next executed
                        if (_timerWifiScan != null)
                            _timerWifiScan.Start();
                    }                   
                })
                .Send(new WifiScanRequest());
        }
        
        /// <summary>
        /// Message-driven entry points that run the same read and write paths as the public
        /// methods.
        /// </summary>
        public void Handle(MessageHubPerformRead message) {
            GetHubSettings();
        }

        public void Handle(MessageHubPerformWrite message) {
            WriteHubSettings();
        }
    }

    /// <summary>
    /// Published by `SendCanReadWrite` whenever write permission may have changed.
    /// </summary>
    public class MessageHubConfigCanReadWrite {
        public bool HubConfigCanRead { get; set; }
        public bool HubConfigCanWrite { get; set; }
    }

    public class MessageHubPerformRead {
    }
    public class MessageHubPerformWrite {
    }

    public class MessageHubRemoved {
    }

    /// <summary>
    /// `Success` is true after a successful write, or after a read that received any reply.
    /// </summary>
    public class MessageHubPerformanceCompleted {
        public bool Success { get; set; }
    }
}
