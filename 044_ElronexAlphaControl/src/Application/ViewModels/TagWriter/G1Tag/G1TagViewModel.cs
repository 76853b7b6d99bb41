/*
 * Drives a screen that reads and writes G1 tags through a tag-writer device, conducting imported
 * sub view models of which one is active at a time. While the screen is active, a device locator
 * watches for writers; the first unblocked G1 writer it reports is connected, the search stops,
 * and a lost connection restarts it. State events from the connected device service flow into
 * State, which is forwarded to the active sub view model and decides CanRead. Toolbar actions are
 * delegated to the active item, and the active item can also raise read and write requests. Those
 * requests become device messages sent under a shell overlay, with the outcome shown as an info or
 * error message.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Reflection;
using Caliburn.Micro;
using Elronex.AlphaControl.Application.Coroutines;
using Elronex.AlphaControl.Application.Messages;
using Elronex.AlphaControl.Application.ViewModels.Dialogs;
using Elronex.AlphaControl.Domain.AlphaService;
using Elronex.AlphaControl.Domain.AlphaService.RemoteDeviceServices;
using Elronex.AlphaControl.Domain.Models;
using Elronex.AlphaControl.Infrastructure.AlphaService;
using Elronex.AlphaControl.Infrastructure.AlphaService.TagWriter;
using Elronex.AlphaControl.Properties;
using Elronex.AlphaService.Messages;
using Elronex.Device.G1.TagWriter.Messages;
using Elronex.Library;
using Elronex.Library.Extensions;
using NLog;

namespace Elronex.AlphaControl.Application.ViewModels.TagWriter.G1Tag
{
    /// <summary>
    /// NonShared makes MEF build a new instance for each import, so each instance holds its own
    /// device connection and locator.
    /// </summary>
    [PartCreationPolicy(CreationPolicy.NonShared)]
    [Export(typeof (G1TagViewModel))]
    public class G1TagViewModel : Caliburn.Micro.Conductor<IG1TagSubViewModel>.Collection.OneActive, IDisposable,
        Caliburn.Micro.IHandle<CultureChangeMessage>
    {
        /// <summary>
        /// Created from GetType() in the constructor, so log entries carry the concrete type's
        /// name.
        /// </summary>
        readonly Logger Logger;

        /// <summary>
        /// Written only through TagWriterDevice, whose setter moves the device event subscriptions
        /// along with the value.
        /// </summary>
        private IG1TagWriterDeviceService _tagWriterDevice;
        private IEventAggregator _messenger;
        private readonly IServiceLocator _serviceLocator;
        /// <summary>
        /// Null while no search is running; StartLookingForADevice creates it and
        /// StopLookingForADevice disposes it and clears it.
        /// </summary>
        private IBlockableDeviceLocator _deviceLocator;
        private readonly IBlockableDeviceLocatorFactory _deviceLocatorFactory;
        private readonly IBlockableDeviceLocatorFactory _bluetoothDeviceLocatorFactory;
        private G1TagWriterDeviceModel _connectedDevice;
        /// <summary>
        /// Lets only one Connect run at a time; the connect callback clears it whether the attempt
        /// succeeds or fails.
        /// </summary>
        private bool _isConnecting;
        private G1TagWriterStateChanged.DeviceState _state;
        private bool _disposed;
        /// <summary>
        /// Set by ShowOverlay and cleared by HideOverlay, so Dispose and OnDisconnected hide the
        /// overlay only when this instance showed it.
        /// </summary>
        private bool _isOverlayVisible;

        /// <summary>
        /// Sub view models arrive through MEF ImportMany. They are ordered by ListIndex, and the
        /// welcome view model, if one was imported, becomes the active item.
        /// </summary>
        [ImportingConstructor]
        public G1TagViewModel(IEventAggregator messenger, IServiceLocator serviceLocator,
            IBlockableDeviceLocatorFactory deviceLocatorFactory,
            IBlockableDeviceLocatorFactory bluetoothDeviceLocatorFactory,
            [ImportMany] IEnumerable<IG1TagSubViewModel> items)
        {
            deviceLocatorFactory.ActivateAddin();

            Logger = NLogManager.GetLogger(GetType());

            // Registers the protobuf message types from the assembly that holds G1TagDataRequest,
            // so device requests and responses can be serialized.
            Serializer.Instance.AppendProtoBufsFromAssembly(Assembly.GetAssembly(typeof (G1TagDataRequest)));

            _serviceLocator = serviceLocator;
            _deviceLocatorFactory = deviceLocatorFactory;
            _bluetoothDeviceLocatorFactory = bluetoothDeviceLocatorFactory;
            Logger.Trace("Creating ViewModel \"{0}\"", GetType().FullName);

            foreach (IG1TagSubViewModel item in items)
            {
                Logger.Trace("Imported alphatag ViewModel: {0}", item.GetType().FullName);
            }

            // DisplayReadTag walks Items in this order and offers a read tag to the first item
            // that accepts it.
            Items.AddRange(items.OrderBy(item => item.ListIndex));

            // A sub view model's CanGoBack decides CanNavigateHome, so a change to it re-raises
            // that property for bindings.
            items.ForEach(item => item.PropertyChanged += (sender, args) =>
            {
                if (args.PropertyName == "CanGoBack")
                {
                    NotifyOfPropertyChange(() => CanNavigateHome);
                }
            });

            _messenger = messenger;
            // Subscribing routes CultureChangeMessage to Handle; Dispose unsubscribes.
            _messenger.Subscribe(this);

            // If no G1TagWelcomeViewModel was imported, the cast yields null and no item is
            // active; State and the toolbar actions check ActiveItem for null.
            G1TagWelcomeViewModel welcomeViewModel =
                items.FirstOrDefault(f => f is G1TagWelcomeViewModel) as G1TagWelcomeViewModel;
            ActiveItem = welcomeViewModel;
        }

        /// <summary>
        /// Passes disposing as false, for which the Dispose overload does nothing.
        /// </summary>
        ~G1TagViewModel()
        {
            Logger.Trace("Finishing ViewModel \"{0}\"", GetType().FullName);
            Dispose(false, ref _disposed);
        }

        private void DevicesLost(IEnumerable<IBlockableDevice> blockableDevices)
        {
        }

        /// <summary>
        /// Wraps every reported G1 tag writer in a model. Only while no device service is attached
        /// does it try the first unblocked one, with no prompt on failure. For example, with
        /// [blocked A, free B] it tries B; with no free writer, null is passed and
        /// TryConnectingToDevice ignores it.
        /// </summary>
        private void DevicesFound(IEnumerable<IBlockableDevice> blockableDevices)
        {
            List<G1TagWriterDeviceModel> devices =
                new List<G1TagWriterDeviceModel>(
                    blockableDevices.Where(t => t is IG1TagWriterDevice)
                        .Select(t => new G1TagWriterDeviceModel(t as IG1TagWriterDevice)));

            if (TagWriterDevice == null)
            {
                TryConnectingToDevice(devices.FirstOrDefault(b => !b.IsBlocked), false);
            }
        }

        /// <summary>
        /// Uses the same selection as DevicesFound, applied when the locator reports a changed
        /// device list.
        /// </summary>
        private void DevicesChange(IEnumerable<IBlockableDevice> blockableDevices)
        {
            List<G1TagWriterDeviceModel> devices =
                new List<G1TagWriterDeviceModel>(
                    blockableDevices.Where(t => t is IG1TagWriterDevice)
                        .Select(t => new G1TagWriterDeviceModel(t as IG1TagWriterDevice)));

            if (TagWriterDevice == null)
            {
                TryConnectingToDevice(devices.FirstOrDefault(b => !b.IsBlocked), false);
            }
        }

        /// <summary>
        /// Each attempt takes a fresh device service from IoC. On success that service becomes
        /// TagWriterDevice and the model becomes ConnectedDevice. On failure the service is
        /// disposed asynchronously and the search restarts; the result is shown only when
        /// promptOnFail is true, as it is for a device the user picked.
        /// </summary>
        private void TryConnectingToDevice(G1TagWriterDeviceModel g1Device, bool promptOnFail)
        {
            if (g1Device != null && !_isConnecting)
            {
                _isConnecting = true;
                IG1TagWriterDeviceService deviceService = IoC.Get<IG1TagWriterDeviceService>();

                // The locator is stopped and disposed before connecting; StartLookingForADevice
                // builds a new one if the connect fails or the writer later disconnects.
                StopLookingForADevice();

                deviceService.Connect(g1Device, (result, exception) =>
                {
                    if (result == TagWriterConnectResult.Success)
                    {
                        TagWriterDevice = deviceService;
                        ConnectedDevice = g1Device;
                    }
                    else
                    {
                        Invoke.Async(deviceService.Dispose);

                        StartLookingForADevice();

                        if (promptOnFail)
                        {
                            Coroutine.BeginExecute(new MessengerErrorRoutine(result.ToString()).GetEnumerator());
                        }
                    }
                    // Reset after either outcome, so later locator events or a user choice can
                    // start a new attempt.
                    _isConnecting = false;
                });
            }
        }

        /// <summary>
        /// Model of the connected writer, or null while disconnected; OnDisconnected and
        /// SelectOtherDevice clear it.
        /// </summary>
        public G1TagWriterDeviceModel ConnectedDevice
        {
            get { return _connectedDevice; }
            set
            {
                _connectedDevice = value;
                NotifyOfPropertyChange(() => ConnectedDevice);
            }
        }

        /// <summary>
        /// Start and Stop both lock the locator factory, so creating, starting and disposing the
        /// shared _deviceLocator happen one caller at a time.
        /// </summary>
        private void StartLookingForADevice()
        {
            lock (_deviceLocatorFactory)
            {
                // The locator and its three event subscriptions are created once per search;
                // calling this again while one exists only calls Start again.
                if (_deviceLocator == null)
                {
                    _deviceLocator = _deviceLocatorFactory.Get();
                    _deviceLocator.DevicesChange += DevicesChange;
                    _deviceLocator.DevicesFound += DevicesFound;
                    _deviceLocator.DevicesLost += DevicesLost;
                }

                _deviceLocator.Start();

                Logger.Trace("Starting looking for G1 Tag writers");
            }
        }

        private void StopLookingForADevice()
        {
            lock (_deviceLocatorFactory)
            {
                if (_deviceLocator != null)
                {
                    // Stopped, disposed and cleared, so the next StartLookingForADevice builds a
                    // new locator.
                    _deviceLocator.Stop();
                    _deviceLocator.Dispose();
                    _deviceLocator = null;

                    Logger.Trace("Stopped looking for G1 Tag writers");
                }
            }
        }

        /// <summary>
        /// Moves the Disconnected and state-change subscriptions from the old service to the new
        /// one, so a replaced service's events stop reaching this view model. Attaching a service
        /// also requests its current state, so State is set without waiting for a change event; a
        /// null response leaves State as it was.
        /// </summary>
        private IG1TagWriterDeviceService TagWriterDevice
        {
            get { return _tagWriterDevice; }
            set
            {
                if (_tagWriterDevice != null)
                {
                    _tagWriterDevice.Disconnected -= OnDisconnected;
                    _tagWriterDevice.G1TagWriterStateChanged -= OnStateChanged;
                }

                _tagWriterDevice = value;

                if (_tagWriterDevice != null)
                {
                    _tagWriterDevice.Disconnected += OnDisconnected;
                    _tagWriterDevice.G1TagWriterStateChanged += OnStateChanged;

                    _tagWriterDevice.Send<G1TagWriterStateResponse>(new G1TagWriterStateRequest(), (result, exception) =>
                    {
                        if (result != null)
                        {
                            State = result.state;
                        }
                    });
                }
            }
        }

        /// <summary>
        /// Each value is pushed to the active item before the change notifications.
        /// ChangeActiveItem pushes the current value to an item as it becomes active, so the active
        /// item always holds the latest state.
        /// </summary>
        public G1TagWriterStateChanged.DeviceState State
        {
            get { return _state; }
            set
            {
                _state = value;

                if (ActiveItem != null)
                {
                    ActiveItem.OnTagWriterStateChanged(_state);
                }

                NotifyOfPropertyChange(() => State);

                // Reading is allowed only while a G1 tag is on the writer; any other state, including
                // Disconnected, disables it.
                CanRead = (_state == G1TagWriterStateChanged.DeviceState.TransponderFoundG1);
                NotifyOfPropertyChange(() => CanRead);
            }
        }

        /// <summary>
        /// True when there is no active item or the active item cannot go back by itself; an active
        /// item with CanGoBack true makes this false.
        /// </summary>
        public bool CanNavigateHome
        {
            get { return !(ActiveItem != null && ActiveItem.CanGoBack); }
        }

        public bool CanRead { get; set; }

        public void Dispose()
        {
            Logger.Trace("Disposing ViewModel \"{0}\"", GetType().FullName);
            Dispose(true, ref _disposed);
        }

        /// <summary>
        /// Acts only when disposing is true and not yet disposed; disposed is passed by reference,
        /// so the flag lands in the caller's field. The device service is disposed and detached
        /// first, then the overlay is hidden, the messenger released, the locator disposed, and
        /// finally every disposable sub view model.
        /// </summary>
        public virtual void Dispose(bool disposing, ref bool disposed)
        {
            if (disposing && !disposed)
            {
                if (TagWriterDevice != null)
                {
                    TagWriterDevice.Dispose();
                    TagWriterDevice = null;
                }

                // Runs before the messenger is cleared below, because HideOverlay publishes
                // through it.
                if (_isOverlayVisible)
                {
                    HideOverlay();
                }

                if (_messenger != null)
                {
                    _messenger.Unsubscribe(this);
                    _messenger = null;
                }

                if (_deviceLocator != null)
                {
                    _deviceLocator.Dispose();
                }

                foreach (IDisposable item in Items.OfType<IDisposable>())
                {
                    item.Dispose();
                }

                disposed = true;
            }
        }

        /// <summary>
        /// Re-raising ActiveItem lets the bound view refresh after a culture change; other change
        /// types are only logged.
        /// </summary>
        public void Handle(CultureChangeMessage message)
        {
            Logger.Trace("Handling message \"{0}\": {1}", message.GetType(), message.Change);
            if (message.Change == CultureChangeMessage.ChangeType.Changed)
            {
                NotifyOfPropertyChange(() => ActiveItem);
            }
        }

        /// <summary>
        /// The active item gets the first chance to go back. A GoBackMessage is published only when
        /// there is no active item or its Back returns false.
        /// </summary>
        public void NavigateBack()
        {
            if (ActiveItem == null || !ActiveItem.Back())
            {
                if (_messenger != null)
                {
                    _messenger.Publish(new GoBackMessage());
                }
            }
        }

        public void Read()
        {
            ReadData();
        }

        /// <summary>
        /// Needs CanWrite to be exactly true on a non-null active item; no success callback is
        /// passed, unlike writes that come through HandleWriteRequest.
        /// </summary>
        public void Write()
        {
            if (ActiveItem?.CanWrite == true)
            {
                Logger.Info(
                    $"Write {ActiveItem.GetType().Name}: {ActiveItem.TagForWriting.tagType} with {ActiveItem.TagForWriting.records.Count} record(s)");
                WriteData(ActiveItem.TagForWriting, null);
            }
        }

        /// <summary>
        /// Add, Reset, Save and Edit each forward to the active item only when its matching Can
        /// flag allows it.
        /// </summary>
        public void Add()
        {
            if (ActiveItem != null && ActiveItem.CanAdd)
            {
                ActiveItem.Add();
            }
        }

        public void Reset()
        {
            if (ActiveItem != null && ActiveItem.CanReset)
            {
                ActiveItem.Reset();
            }
        }

        public void Save()
        {
            if (ActiveItem != null && ActiveItem.CanSave)
            {
                ActiveItem.Save();
            }
        }

        public void Edit()
        {
            if (ActiveItem != null && ActiveItem.CanEdit)
            {
                ActiveItem.Edit();
            }
        }

        /// <summary>
        /// A Caliburn.Micro coroutine: the yielded routine runs first, then execution resumes after
        /// the yield. The routine gets its own locator from the factory and the current device.
        /// After it, the current connection is dropped, and the chosen device is connected with
        /// error prompts. If nothing is selected, the cast yields null and TryConnectingToDevice
        /// does nothing.
        /// </summary>
        public IEnumerable<Caliburn.Micro.IResult> SelectOtherDevice()
        {
            SelectOtherBlockableDeviceRoutine routine = new SelectOtherBlockableDeviceRoutine(_deviceLocatorFactory.Get(),
                _messenger, TagWriterDevice?.Device,
                SelectBlockableDeviceViewModel.BlockableDeviceType.G1TagWriter);

            yield return routine;

            ConnectedDevice = null;
            State = G1TagWriterStateChanged.DeviceState.Disconnected;
            if (TagWriterDevice != null)
            {
                // The service is detached before disposal, so a Disconnected event raised during
                // Dispose would no longer reach OnDisconnected.
                IG1TagWriterDeviceService device = TagWriterDevice;
                TagWriterDevice = null;
                device.Dispose();
            }

            TryConnectingToDevice(routine.SelectedDevice as G1TagWriterDeviceModel, true);
        }

        /// <summary>
        /// The device search runs only while this screen is active; OnDeactivate stops it.
        /// </summary>
        protected override void OnActivate()
        {
            base.OnActivate();

            StartLookingForADevice();
        }

        protected override void OnDeactivate(bool close)
        {
            base.OnDeactivate(close);

            StopLookingForADevice();
        }

        /// <summary>
        /// The outgoing item is captured before the base call replaces ActiveItem, so its request
        /// handlers can be removed and only the active item's requests reach the device. The new
        /// item is handed the current State at once.
        /// </summary>
        protected override void ChangeActiveItem(IG1TagSubViewModel newItem, bool closePrevious)
        {
            IG1TagSubViewModel activeItem = ActiveItem;
            base.ChangeActiveItem(newItem, closePrevious);
            NotifyOfPropertyChange(() => CanNavigateHome);
            if (activeItem != null)
            {
                activeItem.RequestWrite -= HandleWriteRequest;
                activeItem.RequestRead -= HandleReadRequest;
            }
            if (newItem != null)
            {
                newItem.RequestWrite += HandleWriteRequest;
                newItem.RequestRead += HandleReadRequest;
                newItem.OnTagWriterStateChanged(State);
            }
        }

        /// <summary>
        /// ShowOverlay and HideOverlay publish the shell overlay messages and keep
        /// _isOverlayVisible in step with them.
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

        private void ReadData()
        {
            ReadTagAsync(DisplayReadTag);
        }

        /// <summary>
        /// Returns silently when there is no device or no callback. Otherwise it shows the overlay,
        /// sends a data request, and hides the overlay in the callback before checking the reply.
        /// An exception shows a header with the exception text, and a null result shows the timeout
        /// message. DATA_COMMUNICATION_ERROR gets a two-part message, and any other result shows
        /// its enum name.
        /// </summary>
        private void ReadTagAsync(Action<G1TagDataResponse> successAction)
        {
            if (TagWriterDevice == null)
            {
                return;
            }

            if (successAction == null)
            {
                return;
            }

            ShowOverlay();

            TagWriterDevice.Send<G1TagDataResponse>(new G1TagDataRequest(), (result, exception) =>
            {
                HideOverlay();

                if (exception != null)
                {
                    ShowErrorMessage(Resources.MessageUnknownResponseHeader, exception.Message);
                    return;
                }
                if (result == null)
                {
                    ShowErrorMessage(Resources.MessageTimeout);
                    return;
                }
                // Reads succeed on Results.Success, while WriteData checks Results.WRITE_SUCCESSFUL.
                if (result.results == G1TagDataResponse.Results.Success)
                {
                    successAction(result);
                    return;
                }
                if (result.results == G1TagDataResponse.Results.DATA_COMMUNICATION_ERROR)
                {
                    Coroutine.BeginExecute(
                        new MessengerErrorRoutine(Resources.MessageUnknownResponseHeader,
                            Resources.MessageTryM7Description).GetEnumerator());
                    return;
                }
                ShowErrorMessage(result.results.ToString());
            });
        }

        /// <summary>
        /// The tag contents themselves are sent as the request. Only WRITE_SUCCESSFUL counts as
        /// success: it shows an info message and then runs the optional callback. Any other result
        /// shows its enum name as an error.
        /// </summary>
        private void WriteData(G1TagContents message, Action onContentsWrittenSuccessfully)
        {
            if (TagWriterDevice != null && message != null)
            {
                ShowOverlay();

                TagWriterDevice.Send<G1TagDataResponse>(message, (result, exception) =>
                {
                    HideOverlay();

                    if (exception != null)
                    {
                        ShowErrorMessage(Resources.MessageUnknownResponseHeader, exception.Message);
                        return;
                    }
                    if (result == null)
                    {
                        ShowErrorMessage(Resources.MessageTimeout);
                        return;
                    }
                    if (result.results == G1TagDataResponse.Results.WRITE_SUCCESSFUL)
                    {
                        Coroutine.BeginExecute(
                            new MessengerInfoRoutine(Resources.G1TagWrittenSuccessfullyMessage).GetEnumerator());
                        if (onContentsWrittenSuccessfully != null)
                        {
                            onContentsWrittenSuccessfully();
                        }
                    }
                    else
                    {
                        ShowErrorMessage(result.results.ToString());
                    }
                });
            }
        }

        /// <summary>
        /// Both overloads show an error only while a device service is attached; after
        /// OnDisconnected, which shows its own message, a late failure shows nothing.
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
        /// Routes device state events into State, which also updates the active item and CanRead.
        /// </summary>
        void OnStateChanged(object sender, G1TagWriterStateChangedEventArgs g1TagWriterStateChangedEventArgs)
        {
            State = g1TagWriterStateChangedEventArgs.State;
        }

        /// <summary>
        /// The service is taken out through the setter before disposal, so its handlers are
        /// detached first. Setting State to Disconnected also turns CanRead off. The disconnect
        /// message appears only if a service was attached. The method ends by restarting the search
        /// for writers.
        /// </summary>
        void OnDisconnected(object sender, EventArgs eventArgs)
        {
            IG1TagWriterDeviceService device = TagWriterDevice;
            TagWriterDevice = null;
            device?.Dispose();

            State = G1TagWriterStateChanged.DeviceState.Disconnected;

            if (_isOverlayVisible)
            {
                HideOverlay();
            }

            if (device != null)
            {
                Coroutine.BeginExecute(
                    new MessengerErrorRoutine(Resources.G1TagWriterDisconnected, string.Empty).GetEnumerator());
            }

            ConnectedDevice = null;

            StartLookingForADevice();
        }

        /// <summary>
        /// Ignores senders that are not sub view models and passes the requester's callback on to
        /// WriteData.
        /// </summary>
        void HandleWriteRequest(object sender, WriteRequestEventArgs args)
        {
            if (sender is IG1TagSubViewModel)
            {
                WriteData(args.ContentsToWrite, args.OnContentsWrittenSuccessfully);
            }
        }

        /// <summary>
        /// With no callback, the result goes to DisplayReadTag, as for the Read action; with a
        /// callback, the callback gets the response instead.
        /// </summary>
        void HandleReadRequest(object sender, ReadRequestEventArgs args)
        {
            if (args.OnContentsReadSuccessfully == null)
            {
                ReadData();
            }
            else
            {
                ReadTagAsync(args.OnContentsReadSuccessfully);
            }
        }

        /// <summary>
        /// Subscribes OnItemPropertyChanged, which applies the same CanGoBack rule as the handler
        /// attached in the constructor.
        /// </summary>
        void AttachPropertyChangedHandler(IG1TagSubViewModel item)
        {
            item.PropertyChanged += OnItemPropertyChanged;
        }

        void OnItemPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs args)
        {
            if (args.PropertyName == "CanGoBack")
            {
                NotifyOfPropertyChange(() => CanNavigateHome);
            }
        }

        /// <summary>
        /// Walks Items in ListIndex order, activates the first item whose CanDisplayTag accepts the
        /// contents, then lets it display them. Setting ActiveItem goes through ChangeActiveItem,
        /// so the item is hooked to requests before DisplayTag. If no item accepts, INVALID_TAG is
        /// shown as an empty-tag info message and any other type as an unknown-tag error.
        /// </summary>
        void DisplayReadTag(G1TagDataResponse response)
        {
            if (response == null)
            {
                return;
            }

            Logger.Info(
                $"ReadData {response.tagContents.tagType} with {response.tagContents.records.Count} record(s)");
            foreach (IG1TagSubViewModel item in Items)
            {
                if (item.CanDisplayTag(response.tagContents, false))
                {
                    ActiveItem = item;
                    item.DisplayTag(response.tagContents);
                    return;
                }
            }
            if (response.tagContents.tagType == G1TagContents.TagType.INVALID_TAG)
            {
                Coroutine.BeginExecute(
                    new MessengerInfoRoutine(Resources.G1EmptyTagMessage).GetEnumerator());
            }
            else
            {
                ShowErrorMessage(
                    Resources.G1UnknownTagMessage);
            }
        }
    }
}
