/*
 * Runs the single line scout tag writer screen: it finds a local tag writer, connects to it, sends
 * settings and event log requests, and routes the replies back to the screen. The constructor
 * registers the message types with the serializer, fills a table of response handlers keyed by
 * request type, and starts the device locator. The locator reports devices to OnDeviceFound, which
 * calls TryConnectingToDevice. A successful connection goes through the TagWriterDevice setter,
 * which hooks the device events and rebuilds the settings and device data sub view models. User
 * actions go through SendData, which shows a progress overlay, remembers the request type and
 * sorts each reply into progress, error, disconnect or a matching handler. A downloaded event log
 * is stored in the database and the device is handed on to a log view model.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Reflection;
using Caliburn.Micro;
using Elronex.A2.Core.AlphaPersonalNetwork;
using Elronex.Device.AlphaBase.Messages.RawData;
using Elronex.Device.M1.Bt.Messages;
using Elronex.Device.SLS.TagWriter.Messages;
using Elronex.Device.TagWriter.Messages;
using Elronex.AlphaControl.Application.Coroutines;
using Elronex.AlphaControl.Application.Messages;
using Elronex.AlphaControl.Application.ViewModels.Dialogs;
using Elronex.AlphaControl.Application.ViewModels.TagWriter.AlphaLink;
using Elronex.AlphaControl.Application.ViewModels.Filtering;
using Elronex.AlphaControl.Business_Infrastructure;
using Elronex.AlphaControl.Domain;
using Elronex.AlphaControl.Domain.AlphaService;
using Elronex.AlphaControl.Domain.AlphaService.RemoteDeviceServices;
using Elronex.AlphaControl.Domain.Models;
using Elronex.AlphaControl.Infrastructure.AlphaService;
using Elronex.AlphaControl.Application.ViewModels.TagWriter.Pdm;
using Elronex.AlphaControl.Properties;
using Elronex.AlphaControl.Reports.Domain;
using Elronex.AlphaService.Database;
using Elronex.AlphaService.Database.Messages;
using Elronex.AlphaService.Database.Models;
using Elronex.AlphaService.Messages;
using Elronex.Library;
using Elronex.Library.Extensions;
using Elronex.Library.Settings;
using NLog;
using Elronex.AlphaControl.Infrastructure.AlphaService.TagWriter;

namespace Elronex.AlphaControl.Application.ViewModels.TagWriter.Sls
{
    [PartCreationPolicy(CreationPolicy.NonShared)]
    [Export(typeof(SlsViewModel))]
    public class SlsViewModel : Conductor<ISlsSubViewModel>.Collection.OneActive, ISlsTagWriterDeviceViewModel, IDisposable, IHandle<CultureChangeMessage>
    {
        private readonly Logger Logger;
        private IAppPrincipal _principal;
        private readonly ISerializer _serializer;
        /// <summary>
        /// Maps a request type to the handler for its expected response type. SendData looks up the
        /// entry for _lastMessageSent and only uses it when the reply's exact type matches the
        /// handler's ResponseMessageType.
        /// </summary>
        private readonly IDictionary<Type, IResponseMessageHandler> _messageDictionary = new Dictionary<Type, IResponseMessageHandler>();
        /// <summary>
        /// Backing field for TagWriterDevice. It is normally changed through the setter, which
        /// wires and unwires the device events. ReceiveEventLogRawResponse clears it directly when
        /// the device moves to the log screen.
        /// </summary>
        private ISlsTagWriterDeviceService _tagWriterDevice;
        private readonly IBlockableDeviceLocator _deviceLocator;
        private readonly IBlockableDeviceLocatorFactory _deviceLocatorFactory;
        /// <summary>
        /// _isConnecting blocks a second connection attempt while one is pending.
        /// _isDeviceLocatorStarted makes Start and Stop idempotent, so the DevicesFound handler is
        /// attached at most once.
        /// </summary>
        private bool
            _isConnecting,
            _isDeviceLocatorStarted;

        private IEventAggregator _messenger;
        private bool _isDataLinkActive;
        /// <summary>
        /// Type of the most recent request sent. Each send overwrites it, so only a reply to the
        /// latest request can reach a handler. It is cleared when a handler runs, on an exception
        /// and on an unmatched or missing reply.
        /// </summary>
        private Type _lastMessageSent;
        /// <summary>
        /// Overlay currently shown, or null when none is shown. HideOverlay reads it to decide
        /// whether to hide the busy overlay or the content overlay.
        /// </summary>
        private SlsOverlay? _hasOverlay;
        private bool _disposed;
        /// <summary>
        /// Fixed at construction so that Dispose removes the same database message types that the
        /// constructor added.
        /// </summary>
        private readonly bool _useDatabase;

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="SlsViewModel"/> class.
        /// </summary>
        /// <param name="messenger">The messenger.</param>
        /// <param name="serializer">The serializer.</param>
        /// <param name="deviceLocatorFactory">The device locator factory.</param>
        [ImportingConstructor]
        public SlsViewModel(
            IAppPrincipal principal,
            IEventAggregator messenger,
            ISerializer serializer,
            IBlockableDeviceLocatorFactory deviceLocatorFactory
        )
        {
            // The add-in is activated before the locator is taken from the factory further down.
            deviceLocatorFactory.ActivateAddin();

            //assign proto-buf serializer
            _serializer = serializer;
            // Registers the SLS message types so requests and replies can be serialized. Dispose
            // removes them again.
            _serializer.AppendProtoBufsFromAssembly(Assembly.GetAssembly(typeof(ISLSMessage)));

            // Setup static parts of the view model
            DisplayName = Resources.MainMenuItemSingleLineScoutHeader;
            // Setup logging and trace a message
            Logger = NLogManager.GetLogger(GetType());
            Logger.Trace("Creating ViewModel \"{0}\"", GetType().FullName);

            _deviceLocatorFactory = deviceLocatorFactory;
            _principal = principal;

            _messenger = messenger;
            // The subscription lets Handle(CultureChangeMessage) receive messages. Dispose
            // unsubscribes and sets the messenger to null.
            _messenger.Subscribe(this);

            // Example: Read sends an SLSSettingsGetRequest. When an SLSSettingsGetResponse comes
            // back, SendData finds this entry and calls ReceiveSettingsGetResponse with it.
            _messageDictionary.Add(typeof(SLSSettingsGetRequest), new ResponseMessageHandler<SLSSettingsGetResponse>
            {
                OnReceive = ReceiveSettingsGetResponse
            });
            _messageDictionary.Add(typeof(SLSSettingsSetRequest), new ResponseMessageHandler<SLSSettingsSetResponse>
            {
                OnReceive = ReceiveSettingsSetResponse
            });
            _messageDictionary.Add(typeof(SLSEventLogRawRequest), new ResponseMessageHandler<SLSEventLogRawResponse>
            {
                OnReceive = ReceiveEventLogRawResponse
            });

            // When the debug settings ask for mock user management data, the database message
            // types are not registered.
            var debugSettings = ServiceLocator.Instance.Resolve<ISettings>()
                .Read(new DebugSettings());
            _useDatabase = !debugSettings.UseMockDataForUserManagement;
            //Database
            if (_useDatabase)
            {
                _serializer.AppendProtoBufsFromAssembly(typeof(IDatabaseMessage).Assembly);
            }

            // The locator is refreshed once here, before StartDeviceLocator starts it.
            _deviceLocator = _deviceLocatorFactory.Get();
            _deviceLocator.Refresh();

            // No device is connected yet, so both sub view models end up null and the change is
            // announced.
            RefreshSubViewModels();
            // Found devices now reach OnDeviceFound, which can connect automatically.
            StartDeviceLocator();
        }

        /// <summary>
        /// Finalizes an instance of the <see cref="SlsViewModel"/> class.
        /// </summary>
        ~SlsViewModel()
        {
            Logger.Trace("Finishing ViewModel \"{0}\"", GetType().FullName);
            Dispose(false, ref _disposed);
        }

        #endregion Constructor
        /// <summary>
        /// Gets or sets the device.
        /// </summary>
        /// <value>
        /// The device.
        /// </value>
        public ISlsTagWriterDeviceService TagWriterDevice
        {
            get { return _tagWriterDevice; }
            set
            {
                // The previous device is unhooked and disposed before it is replaced. The data
                // link is marked inactive because it belonged to that device.
                if (_tagWriterDevice != null)
                {
                    _tagWriterDevice.Disconnected -= OnDisconnected;
                    _tagWriterDevice.DeviceError -= OnDeviceError;
                    _tagWriterDevice.InstrumentSearchResponse -= OnInstrumentSearchResponse;
                    _tagWriterDevice.Dispose();
                    IsDataLinkActive = false;
                }
                _tagWriterDevice = value;

                // Handlers are only attached to a non-null device. Setting null simply leaves the
                // screen without a device.
                if (value != null)
                {
                    _tagWriterDevice.Disconnected += OnDisconnected;
                    _tagWriterDevice.DeviceError += OnDeviceError;
                    _tagWriterDevice.InstrumentSearchResponse += OnInstrumentSearchResponse;
                }
                // The sub view models are rebuilt to match the new device. They become null when
                // the value is null.
                RefreshSubViewModels();

                NotifyOfPropertyChange(() => TagWriterDevice);
                // An empty property name tells bindings that every property may have changed.
                NotifyOfPropertyChange(string.Empty);
            }
        }
        /// <summary>
        /// Indicates whether device is connected
        /// </summary>
        public bool CanWrite
        {
            get { return IsDataLinkActive; }
        }
        /// <summary>
        /// Indicates whether data is valid for writing
        /// </summary>
        public bool IsValidData
        {
            // True only when the link is active, a settings view model exists and its Error text
            // is null or empty. SettingsPropertyChanged raises this again whenever a settings
            // property changes.
            get { return IsDataLinkActive && ViewModelSettings != null && string.IsNullOrEmpty(ViewModelSettings.Error); }
        }

        /// <summary>
        ///   Gets or sets a value indicating whether this <see cref="SlsViewModel" /> is connected.
        /// </summary>
        public bool IsDataLinkActive
        {
            get { return _isDataLinkActive; }
            set
            {
                // Notifications fire only on a real change. IsValidData and CanWrite are raised
                // too, because both are computed from this flag.
                if (_isDataLinkActive != value)
                {
                    _isDataLinkActive = value;
                    NotifyOfPropertyChange(() => IsDataLinkActive);
                    NotifyOfPropertyChange(() => IsValidData);
                    NotifyOfPropertyChange(() => CanWrite);
                }
            }
        }

        private bool _isDownloadOverlayVisible;

        /// <summary>
        /// Shows the custom progress panel. InitCustomOverlay sets it to true and HideOverlay sets
        /// it to false.
        /// </summary>
        public bool IsDownloadOverlayVisible
        {
            get { return _isDownloadOverlayVisible; }
            set
            {
                _isDownloadOverlayVisible = value;
                NotifyOfPropertyChange(() => IsDownloadOverlayVisible);
            }
        }

        private int _downloadDataSize;

        /// <summary>
        /// Total amount for the progress display. InitCustomOverlay starts it at 100, and progress
        /// replies replace it with the device's totals.
        /// </summary>
        public int DownloadDataSize
        {
            get { return _downloadDataSize; }
            set
            {
                _downloadDataSize = value;
                NotifyOfPropertyChange(() => DownloadDataSize);
            }
        }

        private int _downloadProgress;

        /// <summary>
        /// Amount done so far, measured against DownloadDataSize. It is reset to 0 whenever a
        /// progress overlay opens.
        /// </summary>
        public int DownloadProgress
        {
            get { return _downloadProgress; }
            set
            {
                _downloadProgress = value;
                NotifyOfPropertyChange(() => DownloadProgress);
            }
        }
        
        private string _downloadMessage;

        public string DownloadMessage
        {
            get { return _downloadMessage; }
            set
            {
                _downloadMessage = value;
                NotifyOfPropertyChange(() => DownloadMessage);
            }
        }

        /// <summary>
        /// Both sub view models are replaced by RefreshSubViewModels and are null while no device
        /// is connected.
        /// </summary>
        public ISlsDeviceDataViewModel ViewModelDeviceData { get; set; }
        public ISlsSettingsViewModel ViewModelSettings { get; set; }

        /// <summary>
        /// Starts the device locator.
        /// </summary>
        public void StartDeviceLocator()
        {
            // Returns early when there is no locator or it is already running, so DevicesFound
            // never gets a second handler.
            if (_deviceLocator == null || _isDeviceLocatorStarted)
            {
                return;
            }

            _isDeviceLocatorStarted = true;

            _deviceLocator.Start();
            _deviceLocator.DevicesFound += OnDeviceFound;
        }

        /// <summary>
        /// Called when [device found].
        /// </summary>
        /// <param name="devices">The devices.</param>
        private void OnDeviceFound(IEnumerable<IBlockableDevice> devices)
        {
            // Found devices are ignored while a device is already attached.
            if (TagWriterDevice != null)
            {
                return;
            }

            // Only SLS tag writers on the local network node are considered, and the first one
            // found is used.
            var writerDevice = devices.OfType<ISlsTagWriterDevice>().FirstOrDefault(IsLocalDevice);
            if (writerDevice == null)
            {
                return;
            }
            // Automatic connection: a failed attempt shows no dialog and the search simply
            // resumes.
            TryConnectingToDevice(new SlsTagWriterDeviceModel(writerDevice), false);
        }


        /// <summary>
        /// Stops the device locator.
        /// </summary>
        public void StopDeviceLocator()
        {
            // Does nothing unless the locator was started, which keeps repeated stops harmless.
            if (_deviceLocator == null || !_isDeviceLocatorStarted)
            {
                return;
            }

            _deviceLocator.Stop();
            _deviceLocator.DevicesFound -= OnDeviceFound;
            _isDeviceLocatorStarted = false;
        }

        /// <summary>
        /// Called when [device disconnected].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="eventArgs">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void OnDisconnected(object sender, EventArgs eventArgs)
        {
            // Going through the setter disposes the device and clears the sub view models. The
            // user is then told, and the search for a device starts again.
            TagWriterDevice = null;
            Coroutine.BeginExecute(new MessengerErrorRoutine(
                Resources.TagWriterDisconnected,
                string.Empty).GetEnumerator());
            StartDeviceLocator();
        }

        /// <summary>
        /// Called when [device error].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="TagWriterDeviceErrorArgs" /> instance containing the event data.</param>
        private void OnDeviceError(object sender, TagWriterDeviceErrorArgs e)
        {
            // Only SCOUT_NOT_CONNECTED changes state here, by dropping the data link. The change
            // is posted to the UI thread so that bound properties update there.
            Invoke.Async(() =>
                Execute.OnUIThread(() =>
                {
                    if (e.ErrorCode == TagWriterDeviceResponse.ErrorCode.SCOUT_NOT_CONNECTED)
                    {
                        IsDataLinkActive = false;
                    }
                }));
        }

        /// <summary>
        /// Called when [instrument search response.]
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="args">The <see cref="SlsTagWriterInstrumentSearchResponseArgs"/> instance containing the event data.</param>
        private void OnInstrumentSearchResponse(object sender, SlsTagWriterInstrumentSearchResponseArgs args)
        {
            // The search result is passed to the device data view. On success the settings are
            // read straight away.
            if (ViewModelDeviceData != null)
            {
                ViewModelDeviceData.SetData(args.Response);

                if (args.Response.result)
                {
                    Read(true);
                }
            }
            // The link state follows the search result, even when no device data view model
            // exists.
            IsDataLinkActive = args.Response.result;
        }

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources.
        /// </summary>
        public void Dispose()
        {
            Logger.Trace("Disposing ViewModel \"{0}\"", GetType().FullName);
            Dispose(true, ref _disposed);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources.
        /// </summary>
        /// <param name="disposing">
        /// <c>true</c> to release both managed and unmanaged resources;
        /// <c>false</c> to release only unmanaged resources.
        /// </param>
        /// <param name="disposed"></param>
        public virtual void Dispose(bool disposing, ref bool disposed)
        {
            // The SLS message types are removed only on the first dispose.
            if (!disposed)
            {
                _serializer.RemoveProtoBufsFromAssembly(Assembly.GetAssembly(typeof(ISLSMessage)));
            }
            if (_useDatabase)
            {
                _serializer.RemoveProtoBufsFromAssembly(typeof(IDatabaseMessage).Assembly);
            }

            // Any overlay still open is hidden so the shell is not left in a busy or content
            // overlay.
            if (_hasOverlay != null)
            {
                HideOverlay();
            }

            // The locator is stopped before the device is released, so a found device cannot start
            // a new connection during teardown.
            StopDeviceLocator();

            // Clearing through the setter unhooks the device events, disposes the device and
            // rebuilds the sub view models as null.
            if (TagWriterDevice != null)
            {
                TagWriterDevice = null;
            }
            if (_messenger != null)
            {
                _messenger.Unsubscribe(this);
                _messenger = null;
            }

            // The sub view models have public setters and may still hold instances, so whatever
            // remains is disposed.
            if (ViewModelDeviceData != null)
            {
                ViewModelDeviceData.Dispose();
                ViewModelDeviceData = null;
            }
            if (ViewModelSettings != null)
            {
                ViewModelSettings.Dispose();
                ViewModelSettings = null;
            }
            _principal = null;
            disposed = true;
        }

        /// <summary>
        /// Logs the received culture change message.
        /// </summary>
        /// <param name="message">Culture message.</param>
        public void Handle(CultureChangeMessage message)
        {
            // The culture change is only logged; nothing on the screen is updated here.
            Logger.Trace("Handling message \"{0}\": {1}", message.GetType(), message.Change);
        }

        #region EventHandlers
        #region User Actions
        /// <summary>
        /// Backs this instance.
        /// </summary>
        public void Back()
        {
            // Dispose sets _messenger to null, so a repeated Back call publishes nothing.
            if (_messenger != null)
            {
                _messenger.Publish(new GoBackMessage());
                Dispose();
            }
        }

        /// <summary>
        /// Writes this instance.
        /// </summary>
        public void Write()
        {
            // Needs a connected device, because ViewModelSettings is null otherwise. The settings
            // view model sends through the SendData delegate wired in RefreshSubViewModels.
            ViewModelSettings.Write();
        }

        /// <summary>
        /// Reads this instance.
        /// </summary>
        public void Read()
        {
            Read(false);
        }

        /// <summary>
        /// Read the sls instrument data
        /// </summary>
        /// <param name="writeCurrentDateTime"></param>
        public void Read(bool writeCurrentDateTime)
        {
            // The reply is routed to ReceiveSettingsGetResponse through the handler table.
            // SendData drops the request when no device is attached.
            var request = new SLSSettingsGetRequest();
            SendData(request);
        }

        /// <summary>
        /// Get event log from SLS
        /// </summary>
        public void ShowLog()
        {
            // Progress replies update the download overlay, and the final SLSEventLogRawResponse
            // goes to ReceiveEventLogRawResponse.
            var request = new SLSEventLogRawRequest();
            SendData(request);
        }

        /// <summary>
        /// Settingses the load default.
        /// </summary>
        public void SettingsLoadDefault()
        {
            // Like Write, this needs a connected device, because ViewModelSettings is null while
            // none is attached.
            ViewModelSettings.LoadDefault();
        }

        /// <summary>
        /// Settings the save default.
        /// </summary>
        public void SettingsSaveDefault()
        {
            ViewModelSettings.SaveDefault();
        }

        /// <summary>
        /// Settingses the reset.
        /// </summary>
        public void SettingsReset()
        {
            ViewModelSettings.Reset();
        }

        /// <summary>
        /// Selects the other device.
        /// </summary>
        /// <returns/>
        public IEnumerable<IResult> SelectOtherDevice()
        {
            // The selection routine gets a fresh locator from the factory and the current device,
            // or null when none is attached.
            var routine = new SelectOtherBlockableDeviceRoutine(
                _deviceLocatorFactory.Get(),
                _messenger,
                TagWriterDevice != null ? TagWriterDevice.Device : null,
                SelectBlockableDeviceViewModel.BlockableDeviceType.SlsTagWriter);
            // Execution pauses here until the selection routine completes.
            yield return routine;

            // The current device is released before connecting to the one that was chosen.
            if (TagWriterDevice != null)
            {
                var currentDevice = TagWriterDevice;
                TagWriterDevice = null;
                currentDevice.Dispose();
            }

            // If the routine selected nothing of type SlsTagWriterDeviceModel, the cast gives null
            // and TryConnectingToDevice returns without connecting. A failed connection here shows
            // an error dialog.
            TryConnectingToDevice(
                    routine.SelectedDevice as SlsTagWriterDeviceModel,
                    true);
        }

        /// <summary>
        /// Opens the log file.
        /// </summary>
        public void OpenLogFile()
        {
            // The datalog view is limited to single line scout logs. Its callback replaces the
            // active shell item with a freshly built SLS view model that uses a new locator
            // factory.
            var vm = new DatalogFilteredViewModel(new FilteredDatalogSettings()
            {
                IsSingleLineScout = true,
            },
            msg =>
            {
                //The current view model is not TWNscout view model so we can not use the common IOC message method here
                msg.Publish(new ShellSetActiveItem(
                    new SlsViewModelFactory().GetViewModel(new BlockableDeviceLocatorFactorySls(IoC.Get<IAlphaPersonalNetworkService>()))));
            });

            _messenger.Publish(new ShellSetActiveItem(vm));
        }

        #endregion

        #region Archive Actions

        /// <summary>
        /// Refreshes the sub view models.
        /// </summary>
        private void RefreshSubViewModels()
        {
            // The old sub view models are always disposed. New ones are created only while a
            // device is attached.
            if (ViewModelDeviceData != null)
            {
                ViewModelDeviceData.Dispose();
                ViewModelDeviceData = null;
            }
            ViewModelDeviceData = _tagWriterDevice == null ? null : new SlsDeviceDataViewModel();

            if (ViewModelSettings != null)
            {
                // The old settings view model is detached from SendData and from the change
                // handler before disposal, so it can no longer send messages or trigger
                // notifications.
                ViewModelSettings.SendData = null;
                ViewModelSettings.PropertyChanged -= SettingsPropertyChanged;
                ViewModelSettings.Dispose();
                ViewModelSettings = null;
            }
            ViewModelSettings = _tagWriterDevice == null ? null : new SlsSettingsViewModel();
            if (ViewModelSettings != null)
            {
                // Requests issued by the settings view model pass through SendData, so they get
                // the same overlay and reply routing as this screen's own requests.
                ViewModelSettings.SendData = SendData;
                ViewModelSettings.PropertyChanged += SettingsPropertyChanged;
            }

            if (ViewModelDeviceData != null)
            {
                // The device data view is first filled from the device service. The instrument
                // search later replaces this with its response.
                ViewModelDeviceData.SetData(TagWriterDevice);
            }
            NotifyOfPropertyChange(() => ViewModelDeviceData);
            NotifyOfPropertyChange(() => ViewModelSettings);
        }

        /// <summary>
        /// Settingses the property changed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="args">The <see cref="PropertyChangedEventArgs"/> instance containing the event data.</param>
        private void SettingsPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs args)
        {
            // Any settings change can change the Error text, so IsValidData is evaluated again.
            NotifyOfPropertyChange(() => IsValidData);
        }

        /// <summary>
        /// Tries the connecting.
        /// </summary>
        /// <param name="device">The writer device.</param>
        /// <param name="promptOnFail">on connection failed show dialog or not</param>
        private void TryConnectingToDevice(SlsTagWriterDeviceModel device, bool promptOnFail)
        {
            // Returns when there is no device or an attempt is already pending.
            if (device == null || _isConnecting)
            {
                return;
            }
            _isConnecting = true;

            var deviceService = ServiceLocator.Instance.Resolve<ISlsTagWriterDeviceService>();
            // The locator stays stopped while connecting. The failure branch restarts it, and on
            // success it remains stopped until a disconnect.
            StopDeviceLocator();

            deviceService.Connect(
                device,
                (result, exception) =>
                {
                    // On success the link stays inactive until an instrument search response
                    // reports a result. The setter then hooks the events and builds the sub view
                    // models.
                    if (result == TagWriterConnectResult.Success)
                    {
                        IsDataLinkActive = false;
                        TagWriterDevice = deviceService;
                    }
                    else
                    {
                        // On failure the unused service is disposed asynchronously and the device
                        // search resumes. A dialog naming the result is shown only for
                        // user-initiated attempts.
                        Invoke.Async(deviceService.Dispose);
                        StartDeviceLocator();
                        if (promptOnFail)
                        {
                            ServiceLocator.Instance.Resolve<ICoRoutineFactory>().ErrorDialog(result.ToString()).Execute();
                        }
                    }
                    // The flag is cleared in both branches, so a later attempt can proceed.
                    _isConnecting = false;
                });
        }
        #endregion
        #endregion

        #region Helpers
        /// <summary>
        /// Determines whether [is local device] [the specified device].
        /// </summary>
        /// <param name="device">The device.</param>
        /// <returns>
        /// 	<c>true</c> if [is local device] [the specified device]; otherwise, <c>false</c>.
        /// </returns>
        private bool IsLocalDevice(ISlsTagWriterDevice device)
        {
            // Asks the personal network service whether the device's node is the local node.
            return ServiceLocator.Instance.Resolve<IAlphaPersonalNetworkService>().IsLocalNode(device.Node);
        }

        private void InitCustomOverlay(string message)
        {
            // Progress starts at 0 of 100 until the first progress reply supplies the real totals.
            DownloadProgress = 0;
            DownloadDataSize = 100;
            DownloadMessage = message;
            IsDownloadOverlayVisible = true;
            _messenger.Publish(new ShellOverlayShowMessage(ShellOverlay.Busy));
        }

        private void ShowOverlay(SlsOverlay overlay)
        {
            // The overlay kind is stored so HideOverlay can close the matching shell overlay.
            // Kinds without their own case open the content overlay.
            _hasOverlay = overlay;
            switch (overlay)
            {
                case SlsOverlay.DataLogDownloadProgress:
                    {
                        InitCustomOverlay(Resources.SlsDataLogDownloadMessage);
                        break;
                    }
                case SlsOverlay.SettingsGetProgress:
                    {
                        InitCustomOverlay(Resources.SlsSettingsGetMessage);
                        break;
                    }
                case SlsOverlay.SettingsSetProgress:
                    {
                        InitCustomOverlay(Resources.SlsSettingsSetMessage);
                        break;
                    }
                default:
                    {
                        _messenger.Publish(new ShellOverlayShowMessage(ShellOverlay.Content));
                        break;
                    }
            }
        }

        private void HideOverlay()
        {
            // The progress kinds close both the custom panel and the busy overlay, and other kinds
            // close the content overlay.
            if (_hasOverlay != null)
            {
                switch (_hasOverlay)
                {
                    case SlsOverlay.DataLogDownloadProgress:
                    case SlsOverlay.SettingsGetProgress:
                    case SlsOverlay.SettingsSetProgress:
                        {
                            IsDownloadOverlayVisible = false;
                            _messenger.Publish(new ShellOverlayHideMessage(ShellOverlay.Busy));
                            break;
                        }
                    default:
                        {
                            _messenger.Publish(new ShellOverlayHideMessage(ShellOverlay.Content));
                            break;
                        }
                }

            }
            // The field is reset so a second call has no overlay left to hide.
            _hasOverlay = null;
        }


        /// <summary>
        /// Sends the data.
        /// </summary>
        /// <param name="message">The message.</param>
        private void SendData(object message)
        {
            // With no device attached, the message is silently dropped and no overlay is shown.
            if (TagWriterDevice != null)
            {
                // The overlay is chosen from the request type; any other message gets the default
                // content overlay.
                if (message is SLSEventLogRawRequest)
                    ShowOverlay(SlsOverlay.DataLogDownloadProgress);
                else if (message is SLSSettingsGetRequest)
                    ShowOverlay(SlsOverlay.SettingsGetProgress);
                else if (message is SLSSettingsSetRequest)
                    ShowOverlay(SlsOverlay.SettingsSetProgress);
                else
                    ShowOverlay(SlsOverlay.Default);

                // The type recorded here is what a later reply must match in the handler table.
                _lastMessageSent = message.GetType();
                Logger.Info("Sending message = {0}", _lastMessageSent);
                // The callback returns false for progress and tag search messages, which leave the
                // overlay open. Every final outcome returns true.
                TagWriterDevice.Send(message, (result, exception) =>
                {
                    // Example: with length_total 2048 and length_received 512, the overlay shows
                    // 512 of 2048.
                    var eventLogRawProgress = result as SLSEventLogRawProgress;
                    if (eventLogRawProgress != null)
                    {
                        DownloadDataSize = eventLogRawProgress.length_total;
                        DownloadProgress = eventLogRawProgress.length_received;

                        return false;
                    }
                    var slsSettingsGetProgress = result as SLSSettingsGetProgress;
                    if (slsSettingsGetProgress != null)
                    {
                        DownloadDataSize = slsSettingsGetProgress.total;
                        DownloadProgress = slsSettingsGetProgress.current;

                        return false;
                    }
                    var settingsSetProgress = result as SLSSettingsSetProgress;
                    if (settingsSetProgress != null)
                    {
                        DownloadDataSize = settingsSetProgress.total;
                        DownloadProgress = settingsSetProgress.current;

                        return false;
                    }
                    // Tag search replies are ignored, and the overlay stays up.
                    if (result is TWN4SearchTagResponse)
                    {
                        return false;
                    }
                    // A failed discovery clears the device data view, drops the link and ends the
                    // exchange. A successful discovery falls through to the general handling
                    // below.
                    var locateInstrument = result as SLSDiscoverInstrumentResponse;
                    if (locateInstrument != null)
                    {
                        if (!locateInstrument.result)
                        {
                            if (ViewModelDeviceData != null)
                            {
                                ViewModelDeviceData.SetData(null);
                            }
                            IsDataLinkActive = false;
                            HideOverlay();
                            return true;
                        }
                    }

                    // From here on every reply is final, so the overlay is hidden first.
                    HideOverlay();

                    // A transport exception is shown with its message, and the pending request is
                    // forgotten.
                    if (exception != null)
                    {
                        ServiceLocator.Instance.Resolve<ICoRoutineFactory>()
                            .ErrorDialog(Resources.MessageUnknownResponseHeader, exception.Message)
                            .Execute();
                        _lastMessageSent = null;
                        return true;
                    }

                    var response = result as TagWriterDeviceResponse;

                    // A device error code other than ERROR_OK is shown by name. _lastMessageSent
                    // is left unchanged in this case.
                    if (response != null && response.error_code != TagWriterDeviceResponse.ErrorCode.ERROR_OK)
                    {
                        ServiceLocator.Instance.Resolve<ICoRoutineFactory>()
                            .ErrorDialog(response.error_code.ToString())
                            .Execute();
                        return true;
                    }

                    // A node disconnect is handled the same way as the Disconnected event.
                    if (result is NetworkingNodeDisconnect)
                    {
                        TagWriterDevice = null;
                        Coroutine.BeginExecute(new MessengerErrorRoutine(
                                   Resources.TagWriterDisconnected,
                                   string.Empty).GetEnumerator());
                        StartDeviceLocator();
                        return true;
                    }
                    if (result != null)
                    {
                        Logger.Info("Receiving message = {0}", result.GetType());

                        IResponseMessageHandler messageHandler;

                        // Example: after an SLSSettingsSetRequest, an SLSSettingsSetResponse
                        // matches and goes to ReceiveSettingsSetResponse. A reply of any other
                        // type, including a subclass, does not match. The pending type is cleared
                        // before the handler runs.
                        if (_lastMessageSent != null
                            && _messageDictionary.TryGetValue(_lastMessageSent, out messageHandler)
                            && messageHandler.ResponseMessageType == result.GetType())
                        {
                            _lastMessageSent = null;
                            messageHandler.Process(result);
                            return true;
                        }
                    }

                    // A null reply counts as a timeout. Any other unmatched reply is shown with
                    // its type name and content.
                    if (result == null)
                    {
                        ServiceLocator.Instance.Resolve<ICoRoutineFactory>()
                            .ErrorDialog(Resources.MessageTimeout)
                            .Execute();
                    }
                    else
                    {
                        ServiceLocator.Instance.Resolve<ICoRoutineFactory>()
                            .ErrorDialog(Resources.MessageUnknownResponseHeader, result.GetType() + Environment.NewLine + result)
                            .Execute();
                    }
                    _lastMessageSent = null;
                    return true;
                });
            }
        }

        #region Responses
        /// <summary>
        /// received settings response
        /// </summary>
        /// <param name="message">message</param>
        private void ReceiveSettingsGetResponse(SLSSettingsGetResponse message)
        {
            // Replies arriving after the settings view model has been cleared are ignored.
            if (ViewModelSettings == null) return;
            ViewModelSettings.SetData(message);
        }

        /// <summary>
        /// received settings set response
        /// </summary>
        /// <param name="message">message</param>
        private void ReceiveSettingsSetResponse(SLSSettingsSetResponse message)
        {
            // Only the Error state is reported; other states finish silently.
            if (message.state == SLSSettingsState.Error)
            {
                ServiceLocator.Instance.Resolve<ICoRoutineFactory>()
                   .ErrorDialog(
                       Resources.MessageSlsSetSettingsFailed)
                   .Execute();
            }
        }

        /// <summary>
        /// received event data from SLS  - SLSEventLogRawResponse
        /// </summary>
        /// <param name="message">message</param>
        private void ReceiveEventLogRawResponse(SLSEventLogRawResponse message)
        {
            // The log is rejected when data is missing, the length is zero or the calculated CRC
            // differs from the expected one.
            if ((message.data == null) || (message.length == 0) || (message.crc_calculated != message.crc_expected))
            {
                ServiceLocator.Instance.Resolve<ICoRoutineFactory>()
                   .ErrorDialog(
                       Resources.MessageSlsDataDownloadFailed)
                   .Execute();

                return;
            }

            // Parsing, database writes and navigation all run on the UI thread.
            Invoke.Async(() =>
                Execute.OnUIThread(() =>
                {
                    try
                    {
                        var log = new SlsLog();
                        // A header with the current time and the serial from the device data view
                        // is added before parsing. If the log cannot be read, the method returns
                        // without any message.
                        if (!log.ReadLog(CompressingDataLog.AddLogHeader(message.data, DateTime.Now, ViewModelDeviceData.Serial), null)) return;

                        var downloadLogCount = 0;
                        List<Guid> logIds = new List<Guid>();

                        foreach (var sessionData in log.Data)
                        {
                            var dataRecord = DatalogFilteredViewModel.ConvertLogToDatalogRecord(sessionData);
                            // Sessions already stored with the same type, serial, start, end and
                            // session number are skipped. Downloading the same log twice therefore
                            // adds nothing the second time, and the no-new-logs message is shown.
                            if (RepositoryDatalogRecord.DoesDatalogExists(
                                dataRecord.LogType,
                                dataRecord.SerialNumber,
                                dataRecord.StartOfRecord,
                                dataRecord.EndOfRecord,
                                dataRecord.SessionNumber))
                            {
                                continue;
                            }
                            // Each record is inserted and saved in its own repository. The ID is
                            // collected after SaveChanges, and records saved before a later
                            // failure stay in the database.
                            using (var repository = new DatabaseRepository<DatalogRecord>())
                            {
                                repository.Insert(dataRecord);
                                repository.SaveChanges();

                                logIds.Add(dataRecord.ID);
                                ++downloadLogCount;
                            }
                        }

                        if (downloadLogCount > 0)
                        {
                            // The log screen receives the IDs of the new records. Its callback
                            // disposes the device and returns to a fresh SLS view model built from
                            // the same locator factory.
                            var vm = new SlsLogViewModel(_messenger, logIds, _principal, (msg, device) =>
                            {
                                device.Dispose();
                                msg.Publish(
                                new ShellSetActiveItem(new SlsViewModelFactory().GetViewModel(_deviceLocatorFactory)));
                            }, new IncidentReportFactory(), null);
                            // The device moves to the log screen. The field is cleared directly,
                            // not through the setter, so the device is not disposed here; only
                            // this screen's event handlers are removed from it.
                            vm.TagWriterDevice = TagWriterDevice;
                            if (_tagWriterDevice != null)
                            {
                                _tagWriterDevice.Disconnected -= OnDisconnected;
                                _tagWriterDevice.DeviceError -= OnDeviceError;
                                _tagWriterDevice.InstrumentSearchResponse -= OnInstrumentSearchResponse;
                            }
                            _tagWriterDevice = null;

                            _messenger.Publish(new ShellSetActiveItem(vm));
                        }
                        else
                        {
                            // Reached when every session was already stored, or when the log
                            // contained no sessions.
                            Coroutine.BeginExecute(
                                new MessengerInfoRoutine(Resources.LogDownloadNoNewLogs).GetEnumerator());
                        }
                    }
                    catch (Exception exception)
                    {
                        // Any exception from parsing or storage is reported with its message.
                        // Records saved before the failure are not removed.
                        Coroutine.BeginExecute(
                            new MessengerErrorRoutine(
                                Resources.AlphaScoutLogErrorWritingLog,
                                exception.Message)
                                .GetEnumerator());
                    }
                }));
        }
        #endregion

        #region Overrides/Overloads
        protected override void ChangeActiveItem(ISlsSubViewModel newItem, bool closePrevious)
        {
            base.ChangeActiveItem(newItem, closePrevious);
        }
        #endregion
        #endregion
    }
}
