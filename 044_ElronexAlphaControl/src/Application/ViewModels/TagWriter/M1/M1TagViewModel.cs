/*
 * Hosts the tag writer screen as a conductor over licensed sub view models, with one active at a
 * time. Construction loads the sub views, makes the welcome view active and starts a device
 * locator. The first tag writer found on the local node is connected, and the locator then stays
 * stopped until a disconnect or a failed connect restarts it. Transponder search responses from
 * the connected service decide whether reading is allowed and are passed to the sub views. Sub
 * views send read and write requests through shared delegates that cover the shell with an overlay
 * while the device works, then report errors, timeouts or success, or hand the result to a
 * callback.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Linq;
using System.Reflection;
using Caliburn.Micro;
using Elronex.A2.Core.AlphaPersonalNetwork;
using Elronex.Device.M1.Bt;
using Elronex.Library;
using Elronex.Library.Extensions;
using Elronex.Device.SLS.TagWriter.Messages;
using Elronex.AlphaControl.Application.ViewModels.Dialogs;
using Elronex.AlphaControl.Domain;
using Elronex.AlphaControl.Domain.AlphaService.RemoteDeviceServices;
using Elronex.AlphaControl.Domain.Models;
using Elronex.AlphaControl.Infrastructure.AlphaService;
using Elronex.AlphaControl.Infrastructure.AlphaService.TagWriter;
using Elronex.AlphaService.Messages;
using NLog;
using Tag.MultiIsoInterface.Tag;
using Elronex.AlphaControl.Application.Coroutines;
using Elronex.AlphaControl.Application.Messages;
using Elronex.AlphaControl.Properties;
using Elronex.AlphaControl.Domain.AlphaService;

namespace Elronex.AlphaControl.Application.ViewModels.TagWriter.M1
{
    /// <summary>
    /// NonShared creation gives each import its own instance, so locator subscriptions and the
    /// device connection are not shared between imports.
    /// </summary>
    [PartCreationPolicy(CreationPolicy.NonShared), Export(typeof(M1TagViewModel))]
    public class M1TagViewModel : Conductor<IM1TagSubViewModel>.Collection.OneActive, IDisposable,
        IHandle<CultureChangeMessage>
    {
	    private readonly NLog.Logger Logger;

        private const int TAG_ISO15693 = 130;

        /// <summary>
        /// Connected device service; assign it only through TagWriterDevice so its event handlers
        /// are moved and the old service is disposed.
        /// </summary>
        private IM1TagWriterDeviceService _tagWriterDeviceService;

        private IAppPrincipal _principal;
        private IEventAggregator _messenger;

        private bool _disposed;
        private bool _isOverlayVisible;
        /// <summary>
        /// Obtained once from the factory in the constructor, then started and stopped by
        /// StartDeviceLocator and StopDeviceLocator.
        /// </summary>
        private readonly IBlockableDeviceLocator _deviceLocator;
        private readonly IBlockableDeviceLocatorFactory _deviceLocatorFactory;
        /// <summary>
        /// Set while a connect is pending so another found device or selection cannot start a
        /// parallel connect; cleared in the connect callback whatever the result.
        /// </summary>
        private bool _isConnecting;

        /// <summary>
        /// Deferred LINQ filter over the imported items, so IsLicensed is checked again each time
        /// the sequence is enumerated.
        /// </summary>
        private readonly IEnumerable<IM1TagSubViewModel> _subViewModelItems;
        /// <summary>
        /// True when the last search response found an ISO15693 transponder; Read uses it to choose
        /// which unknown-tag message to show.
        /// </summary>
        private bool _isTally;

        [ImportingConstructor]
        public M1TagViewModel(IAppPrincipal principal, IEventAggregator messenger, IBlockableDeviceLocatorFactory deviceLocatorFactory,
            [ImportMany] IEnumerable<IM1TagSubViewModel> items)
        {
            // activate track on device find
            deviceLocatorFactory.ActivateAddin();

            // append proto-buf serialized messages from message libs
            Serializer.Instance.AppendProtoBufsFromAssembly(Assembly.GetAssembly(typeof(ISLSMessage)));

			DisplayName =
				Elronex.AlphaControl.Properties.Resources.TagWriterHeader;

            _deviceLocatorFactory = deviceLocatorFactory;
            Logger = NLogManager.GetLogger(GetType());
			Logger.Trace("Creating ViewModel \"{0}\"", this.GetType().FullName);

			foreach(var tagViewModel in items)
			{
                Logger.Trace("Imported M1 tag ViewModel: {0}", tagViewModel.GetType().FullName);
			}

            _subViewModelItems = items.Where(item => item.IsLicensed);
            _principal = principal;
            _messenger = messenger;
            // Subscribing routes CultureChangeMessage to Handle; Dispose unsubscribes.
            _messenger.Subscribe(this);

            _deviceLocator = _deviceLocatorFactory.Get();
            _deviceLocator.Refresh();

            // Sub views and their read and write delegates are set up before the locator starts,
            // so they are in place before any device can connect.
            SetSubViewModels();
            StartDeviceLocator();
        }

        /// <summary>
        /// Runs the shared cleanup only when Dispose was never called, because Dispose suppresses
        /// finalization.
        /// </summary>
        ~M1TagViewModel()
        {
            Logger.Trace("Finishing ViewModel \"{0}\"", this.GetType().FullName);
            Dispose(false, ref _disposed);
        }

        /// <summary>
        /// Caliburn guard for the Read action by naming convention; set false on a general
        /// tag-writer error and recomputed on each search response.
        /// </summary>
        public bool CanRead { get; private set; }

        /// <summary>
        /// True when nothing is active or the active sub view cannot go back itself; refreshed on
        /// each active-item change and on each property change of the active item.
        /// </summary>
        public bool CanNavigateHome
        {
            get
            {
                return ((ActiveItem == null))
                       || !ActiveItem.CanGoBack;
            }
        }

        /// <summary>
        /// Uses the active sub view's header; when that is null and the active item is a copy-tag
        /// conductor, falls back to the header of that conductor's own active item.
        /// </summary>
        public string Header
        {
            get
            {
                // Hack the header according to sub-subviewmodel
                var ret = ActiveItem?.Header ??
                          (ActiveItem as M1TagViewModelBase<ICopyTagViewModel>)?.ActiveItem?.Header;

                return ret;
            }
        }

        public IM1TagWriterDeviceService TagWriterDevice
        {
            get
            {
                return _tagWriterDeviceService;
            }
            // Handlers are removed and the old service disposed before the field is replaced, so a
            // replaced service no longer raises events into this view model.
            set
            {
                // unsubscribe events of current device instance
                if (_tagWriterDeviceService != null)
                {
                    _tagWriterDeviceService.Disconnected -= OnDisconnected;
                    _tagWriterDeviceService.DeviceError -= OnDeviceError;
                    _tagWriterDeviceService.InstrumentSearchResponse -= OnInstrumentSearchResponse;

                    _tagWriterDeviceService.Dispose();
                }

                _tagWriterDeviceService = value;

                // subscribe events of current device instance
                if (value != null)
                {
                    _tagWriterDeviceService.Disconnected += OnDisconnected;
                    _tagWriterDeviceService.DeviceError += OnDeviceError;
                    _tagWriterDeviceService.InstrumentSearchResponse += OnInstrumentSearchResponse;
                }

                NotifyOfPropertyChange(() => TagWriterDevice);
            }
        }

        /// <summary>
        /// Starts the locator and subscribes OnDeviceFound; the connect flow calls
        /// StopDeviceLocator before connecting and restarts it on failure or disconnect.
        /// </summary>
        public void StartDeviceLocator()
        {
            if (_deviceLocator == null)
            {
                return;
            }

            _deviceLocator.Start();
            _deviceLocator.DevicesFound += OnDeviceFound;
        }

        /// <summary>
        /// Ignores results while a device is connected; otherwise connects to the first tag writer
        /// on the local node without prompting on failure.
        /// </summary>
        private void OnDeviceFound(IEnumerable<IBlockableDevice> devices)
        {
            if (TagWriterDevice != null)
            {
                return;
            }

            var device = devices.OfType<IM1TagWriterDevice>()
                .FirstOrDefault(IsLocalDevice);
            if (device == null)
            {
                return;
            }

            TryConnectingToDevice(new M1TagWriterDeviceModel(device), false);
        }

        /// <summary>
        /// Resolves a new device service and connects asynchronously; the service becomes
        /// TagWriterDevice only on success. On failure it is disposed asynchronously, the locator
        /// restarts and, with promptOnFail, the result name is shown as an error. A null model or a
        /// pending connect returns at once.
        /// </summary>
        private void TryConnectingToDevice(M1TagWriterDeviceModel tagWriter, bool promptOnFail)
        {
            if ((tagWriter == null) || _isConnecting)
            {
                return;
            }

            _isConnecting = true;

            var deviceService = ServiceLocator.Instance.Resolve<IM1TagWriterDeviceService>();

            // Stopping the locator first keeps OnDeviceFound from starting another connect while
            // this one is pending.
            this.StopDeviceLocator();

            deviceService.Connect(tagWriter, (result, exception) =>
            {
                if (result == TagWriterConnectResult.Success)
                {
                    TagWriterDevice = deviceService;
                }
                else
                {
                    Invoke.Async(deviceService.Dispose);

                    this.StartDeviceLocator();

                    // Only a device chosen in SelectOtherDevice prompts on failure; automatic
                    // connects fail silently and keep searching.
                    if (promptOnFail)
                    {
                        Coroutine.BeginExecute(new MessengerErrorRoutine(result.ToString()).GetEnumerator());
                    }
                }

                _isConnecting = false;
            });
        }

        /// <summary>
        /// Automatic connection is limited to tag writers whose node the personal network service
        /// reports as local.
        /// </summary>
        private bool IsLocalDevice(IM1TagWriterDevice device)
        {
            return ServiceLocator.Instance.Resolve<IAlphaPersonalNetworkService>()
                .IsLocalNode(device.Node);
        }

        public void StopDeviceLocator()
        {
            if (_deviceLocator == null)
            {
                return;
            }

            _deviceLocator.Stop();
            _deviceLocator.DevicesFound -= OnDeviceFound;
        }

        /// <summary>
        /// Dropping the service through the setter unhooks its events; the user is then told, and
        /// searching resumes for a new device.
        /// </summary>
        private void OnDisconnected(object sender, EventArgs eventArgs)
        {
            TagWriterDevice = null;

            Coroutine.BeginExecute(new MessengerErrorRoutine(Resources.TagWriterDisconnected, string.Empty).GetEnumerator());

            this.StartDeviceLocator();
        }

        /// <summary>
        /// Hands the work off asynchronously and then marshals to the UI thread, so the CanRead
        /// change is raised on the thread bindings use.
        /// </summary>
        private void OnDeviceError(object sender, TagWriterDeviceErrorArgs e)
        {
            Invoke.Async(() =>
            {
	            Execute.OnUIThread(() =>
	            {
		            // Only the general tag-writer error disables reading; other device errors are ignored here.
		            if (e.ErrorCode == Elronex.Device.TagWriter.Messages.TagWriterDeviceResponse.ErrorCode.TAGWRITER_ERROR)
		            {
                            CanRead = false;
                            NotifyOfPropertyChange(() => CanRead);
                        }
            });
	            
            });
        }

        /// <summary>
        /// A failed search gives no transponder, so reading is disabled and sub views receive null.
        /// An ISO15693 transponder gives CanRead true and _isTally true, CodeSl2 gives CanRead true
        /// and _isTally false, and any other type disables reading.
        /// </summary>
        private void OnInstrumentSearchResponse(object sender, M1TagWriterInstrumentSearchResponseArgs args)
        {
            var transponder = args.Response.result
                ? new Transponder(args.Response.id)
                : null;

            CanRead = (transponder != null) && transponder.TransponderType.IsIn(TransponderType.ISO15693, TransponderType.CodeSl2);
            _isTally = transponder != null && transponder.TransponderType == TransponderType.ISO15693;
            NotifyOfPropertyChange(() => CanRead);

            // Notifies the licensed list rather than Items, so IsLicensed is checked again on this
            // enumeration.
            _subViewModelItems.ForEach(item => item.OnTagWriterStateChanged(transponder));
        }

        public void Dispose()
        {
            Logger.Trace("Disposing ViewModel \"{0}\"", this.GetType().FullName);
            Dispose(true, ref _disposed);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The disposing flag is ignored; the same cleanup runs for explicit disposal and
        /// finalization, once.
        /// </summary>
        public virtual void Dispose(bool disposing, ref bool disposed)
        {
            if (disposed) return;
            disposed = true;
            StopDeviceLocator();
            if (TagWriterDevice != null)
            {
                TagWriterDevice.Dispose();
                TagWriterDevice = null;
            }

            // Hides the shell overlay if a send is still waiting for its response, so the shell is
            // not left covered.
            if (_isOverlayVisible)
            {
                HideOverlay();
            }

            if (_messenger != null)
            {
                _messenger.Unsubscribe(this);
                _messenger = null;
            }

            // Child sub views are disposed only if they implement IDisposable.
            foreach (var disposable in Items.OfType<IDisposable>())
            {
                disposable.Dispose();
            }

            _principal = null;
        }

        public void Handle(CultureChangeMessage message)
        {
            Logger.Trace("Handling message \"{0}\": {1}", message.GetType(), message.Change);

            // Raising ActiveItem again after a completed culture change makes bindings refresh
            // localized text; other change types are only logged.
            if (message.Change == CultureChangeMessage.ChangeType.Changed)
            {
                NotifyOfPropertyChange(() => ActiveItem);
            }
        }

        /// <summary>
        /// The active sub view handles back first; only when it has no step to go back does the
        /// shell receive a GoBackMessage.
        /// </summary>
        public void NavigateBack()
        {
	        if (ActiveItem != null && ActiveItem.Back()) return;

	        if (_messenger != null)
	        {
		        _messenger.Publish(new GoBackMessage());
	        }
        }

        /// <summary>
        /// A missing or failed response shows the unknown-tag message for the last transponder type
        /// and returns to the welcome view. Otherwise the first sub view whose CanDisplayTag
        /// accepts the response is activated and given it; if none accepts, nothing changes.
        /// </summary>
        public void Read()
        {
            ReadData(new M1TagConfigurationReadRequest(), obj =>
            {
                var response = obj as M1TagConfigurationReadResponse;
                if ((response == null) || !response.result)
                {
                    Logger.Info("no response!");

                    ShowErrorMessage(_isTally ? Resources.TallyUnknownTagMessage : Resources.M1UnknownTagMessage);
                    var welcomeViewModel = _subViewModelItems.OfType<IM1TagWelcomeViewModel>().FirstOrDefault();
                    ActivateItem(welcomeViewModel);
                    return;
                }

                var viewModel = _subViewModelItems.FirstOrDefault(item => item.CanDisplayTag(response));
                if (viewModel == null)
                {
                    return;
                }

                ActivateItem(viewModel);
                viewModel.DisplayTag(response);
            });
        }

        /// <summary>
        /// Write, Reset, Save and Add forward to the active sub view only when its matching
        /// capability flag is true.
        /// </summary>
        public void Write()
        {
            if (ActiveItem?.CanWrite == true)
                ActiveItem.Write();
        }

        public void Reset()
        {
            if (ActiveItem?.CanReset == true)
                ActiveItem.Reset();
        }

        public void Save()
        {
            if (ActiveItem?.CanSave == true)
                ActiveItem.Save();
        }

        public void Add()
        {
            if (ActiveItem?.CanAdd == true)
                ActiveItem.Add();
        }

        /// <summary>
        /// Coroutine: runs the device selection routine with the current device as context. After
        /// it completes, the current device is dropped and disposed, and the selection is connected
        /// with error prompting. A selection that is not an M1TagWriterDeviceModel becomes null, so
        /// no connect starts.
        /// </summary>
        public IEnumerable<IResult> SelectOtherDevice()
        {
            var routine = new SelectOtherBlockableDeviceRoutine(
                    _deviceLocatorFactory.Get(),
                    _messenger,
                    TagWriterDevice?.Device,
                    SelectBlockableDeviceViewModel.BlockableDeviceType.M1TagWriter
                );

            yield return routine;

            if (TagWriterDevice != null)
            {
                var current = TagWriterDevice;
                TagWriterDevice = null;

                current.Dispose();
            }

            TryConnectingToDevice(routine.SelectedDevice as M1TagWriterDeviceModel, true);
        }

	    /// <summary>
	    /// Moves the PropertyChanged subscription from the old active item to the new one, so
	    /// CanNavigateHome and Header follow changes on whichever item is active.
	    /// </summary>
	    protected override void ChangeActiveItem(IM1TagSubViewModel newItem, bool closePrevious)
	    {
            if (ActiveItem != null)
            {
                (ActiveItem as INotifyPropertyChangedEx).PropertyChanged -= M1TagViewModel_PropertyChanged;
            }

            // The old item is unsubscribed before this call because afterwards it is no longer
            // reachable through ActiveItem.
            base.ChangeActiveItem(newItem, closePrevious);

            if (newItem != null)
            {
                (newItem as INotifyPropertyChangedEx).PropertyChanged += M1TagViewModel_PropertyChanged;
            }

            this.NotifyOfPropertyChange(() => CanNavigateHome);
            this.NotifyOfPropertyChange(() => Header);
        }

        void M1TagViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            this.NotifyOfPropertyChange(() => CanNavigateHome);
            this.NotifyOfPropertyChange(() => Header);
        }

        /// <summary>
        /// Items are ordered by ListIndex, every item gets the shared read and write delegates, and
        /// the first welcome view becomes active, or none if no licensed welcome view exists.
        /// </summary>
        private void SetSubViewModels()
        {
            Items.Clear();
            Items.AddRange(_subViewModelItems.OrderBy(item => item.ListIndex));

            foreach (var item in Items)
            {
				item.ReadAction = ReadData;
				item.WriteAction = WriteData;
            }

            var welcomeViewModel = _subViewModelItems.OfType<IM1TagWelcomeViewModel>().FirstOrDefault();
			ActiveItem = welcomeViewModel;
        }

        /// <summary>
        /// The flag lets Dispose hide an overlay still shown by a pending send.
        /// </summary>
        private void ShowOverlay()
        {
            _messenger.Publish(new ShellOverlayShowMessage(ShellOverlay.Content));
            _isOverlayVisible = true;
        }

        private void HideOverlay()
        {
            _isOverlayVisible = false;
            _messenger.Publish(new ShellOverlayHideMessage(ShellOverlay.Content));
        }

        /// <summary>
        /// Errors are shown only while a device is connected; after a disconnect they are dropped.
        /// </summary>
        private void ShowErrorMessage(string message)
        {
            if (TagWriterDevice != null)
            {
                Coroutine.BeginExecute(new MessengerErrorRoutine(message).GetEnumerator());
            }
        }

        private void ShowErrorMessage(string header, string message)
        {
            if (TagWriterDevice != null)
            {
                Coroutine.BeginExecute(new MessengerErrorRoutine(header, message).GetEnumerator());
            }
        }

        /// <summary>
        /// ReadData and WriteData differ only in the success message, which is shown when the
        /// caller passes no callback.
        /// </summary>
        private void ReadData(object message, Action<object> callback)
        {
            this.Send(message, callback, Resources.M1TagReadSuccessfullyMessage);
        }

        private void WriteData(object message, Action<object> callback)
        {
            this.Send(message, callback, Resources.M1TagWrittenSuccessfullyMessage);
        }

        /// <summary>
        /// Does nothing without a device or a message. The overlay stays up until the device
        /// answers. Then an exception is shown with its message, a null result as a timeout, a
        /// missing callback as the success message, and any other result goes to the callback.
        /// </summary>
        private void Send(object message, Action<object> callback, string successMessage)
        {
            if ((TagWriterDevice == null) || (message == null))
            {
                return;
            }

            ShowOverlay();
            TagWriterDevice.Send<object>(message, (result, exception) =>
            {
                // Hidden before any branch, so every outcome, including errors, clears the
                // overlay.
                HideOverlay();

                if (exception != null)
                {
                    this.ShowErrorMessage(Resources.MessageUnknownResponseHeader, exception.Message);
                    return;
                }

                if (result == null)
                {
                    this.ShowErrorMessage(Resources.MessageTimeout);
                    return;
                }

                if (callback == null)
                {
                    Coroutine.BeginExecute(new MessengerInfoRoutine(successMessage).GetEnumerator());
                    return;
                }

                callback.Invoke(result);
            });
        }
    }
}
