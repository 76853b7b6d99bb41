/*
 * Finds a G1 tag writer, connects to it, tracks its state and reads asset tags for a sub-view. The
 * constructor starts a device locator, and its found and change events connect to the first
 * unblocked writer while none is attached. A successful connect sets TagWriterDevice, which hooks
 * the disconnect and state events and queries the current state. State drives CanRead and is
 * pushed to ActiveItem. A read, from the Read action or from the sub-view's RequestRead, sends a
 * G1TagDataRequest under a shell overlay and routes the response to ActiveItem or a dialog. A
 * disconnect tears the connection down and restarts the search.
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
using Elronex.AlphaControl.Domain.Mapper;
using Elronex.AlphaControl.Domain.Models;
using Elronex.AlphaControl.Foundation.CaliburnMicro;
using Elronex.AlphaControl.Infrastructure.AlphaService;
using Elronex.AlphaControl.Infrastructure.AlphaService.TagWriter;
using Elronex.AlphaControl.Properties;
using Elronex.AlphaService.Messages;
using Elronex.Device.G1.TagWriter.Messages;
using Elronex.Library;
using Elronex.Library.Extensions;
using static Elronex.Device.G1.TagWriter.Messages.G1TagWriterStateChanged;

namespace Elronex.AlphaControl.Application.ViewModels.TagWriter.AssetTag
{
    /// <summary>
    /// Each import gets its own instance, so each screen owns its locator and connection.
    /// </summary>
    [PartCreationPolicy(CreationPolicy.NonShared)]
    [Export(typeof(AssetTagViewModel))]
    public class AssetTagViewModel : ViewModelBase, IHandle<CultureChangeMessage>
    {
        /// <summary>
        /// Written only through TagWriterDevice, so event handlers are always moved along with the
        /// reference.
        /// </summary>
        private IG1TagWriterDeviceService _tagWriterDevice;
        private readonly IServiceLocator _serviceLocator;
        private IEventAggregator _messenger;
        /// <summary>
        /// Null while no search runs; created lazily by StartLookingForADevice and disposed and
        /// cleared by StopDeviceLocator.
        /// </summary>
        private IBlockableDeviceLocator _deviceLocator;
        private readonly IBlockableDeviceLocatorFactory _deviceLocatorFactory;
        private G1TagWriterDeviceModel _connectedDevice;
        /// <summary>
        /// True from the start of a Connect call until its callback runs; locator events arriving
        /// in between start no second attempt.
        /// </summary>
        private bool _isConnecting;
        private DeviceState _state;
        /// <summary>
        /// Set by Dispose(true); the finalizer passes it so finished cleanup is not run again.
        /// </summary>
        private bool _disposed;
        private IAssetTagSubViewModel _activeItem;
        /// <summary>
        /// True between ShowOverlay and HideOverlay, so Dispose and OnDisconnected can hide an
        /// overlay left by a pending read.
        /// </summary>
        private bool _isOverlayVisible;

        public G1TagWriterDeviceModel ConnectedDevice
        {
            get { return _connectedDevice; }
            set
            {
                _connectedDevice = value;
                this.NotifyOfPropertyChange(() => ConnectedDevice);
            }
        }

        [ImportingConstructor]
        public AssetTagViewModel(IServiceLocator serviceLocator, IBlockableDeviceLocatorFactory deviceLocatorFactory, [Import] IAssetTagSubViewModel item)
        {
            // The factory is activated before StartLookingForADevice calls its Get at the end of
            // this constructor.
            deviceLocatorFactory.ActivateAddin();

            // Registers the message types of the assembly holding G1TagDataRequest with the shared
            // serializer before any request is sent.
            Serializer.Instance.AppendProtoBufsFromAssembly(Assembly.GetAssembly(typeof(G1TagDataRequest)));

            _serviceLocator = serviceLocator;
            _deviceLocatorFactory = deviceLocatorFactory;

            _messenger = _serviceLocator.Resolve<IEventAggregator>();
            // Needed for Handle(CultureChangeMessage); Dispose undoes it.
            _messenger.Subscribe(this);

            // Going through the setter hooks RequestRead and gives the sub-view the current, still
            // default, State.
            ActiveItem = item;

            // No device is chosen here; connecting starts from the locator's events.
            StartLookingForADevice();
        }

        /// <summary>
        /// Runs cleanup with disposing false, so only the base cleanup runs and the device,
        /// messenger and locator are left alone.
        /// </summary>
        ~AssetTagViewModel()
        {
            Logger.Trace("Finishing ViewModel \"{0}\"", GetType().FullName);
            Dispose(false, _disposed);
        }

        private void DevicesLost(IEnumerable<IBlockableDevice> blockableDevices)
        {
        }

        /// <summary>
        /// Handles both found and change events. When nothing is attached, it takes the first
        /// writer that is not blocked; for [blocked A, free B] that is B. If all are blocked, null
        /// is passed and TryConnectingToDevice returns at once.
        /// </summary>
        private void DevicesChange(IEnumerable<IBlockableDevice> blockableDevices)
        {
            var g1Devices =
                new List<G1TagWriterDeviceModel>(
                    blockableDevices
                        .Where(t => t is IG1TagWriterDevice)
                        .Select(t => new G1TagWriterDeviceModel(t as IG1TagWriterDevice)));
            if (TagWriterDevice == null)
            {
                TryConnectingToDevice(g1Devices.FirstOrDefault(b => !b.IsBlocked), false);
            }
        }

        /// <summary>
        /// promptOnFail is true only when the user picked the device in SelectOtherDevice.
        /// </summary>
        private void TryConnectingToDevice(G1TagWriterDeviceModel g1Device, bool promptOnFail)
        {
            // Null covers both no free candidate and a selection that is not a
            // G1TagWriterDeviceModel.
            if (g1Device == null || _isConnecting) return;

            IG1TagWriterDeviceService deviceService;
            _isConnecting = true;
            // A fresh service is resolved for each attempt, so a failed one can be disposed
            // without touching any other.
            deviceService = _serviceLocator.Resolve<IIoC>().Get<IG1TagWriterDeviceService>();
            // Stopping the search here means no more device events arrive during the attempt; the
            // failure path and OnDisconnected restart it.
            StopLookingForADevice();

            deviceService.Connect(g1Device, (result, exception) =>
            {
                if (result == TagWriterConnectResult.Success)
                {
                    // Set before ConnectedDevice, so events and the state query are wired before
                    // the view learns of the device.
                    TagWriterDevice = deviceService;
                    ConnectedDevice = g1Device;
                }
                else
                {
                    // The failed service is queued through Invoke.Async rather than disposed
                    // inside its own Connect callback.
                    Invoke.Async(new Action(deviceService.Dispose));
                    StartLookingForADevice();
                    // Errors are prompted only when the user picked the device; an automatic
                    // attempt fails silently. The result is shown directly: ShowErrorMessage
                    // would show nothing, since no writer is attached.
                    if (promptOnFail)
                    {
                        _serviceLocator.Resolve<ICoRoutineFactory>().ErrorDialog(result.ToString()).Execute();
                    }
                }
                // Cleared on both paths, so the next locator event can try again.
                _isConnecting = false;
            });
        }
        
        /// <summary>
        /// Creates and subscribes a locator only when none exists, but calls Start every time, also
        /// on a running one.
        /// </summary>
        private void StartLookingForADevice()
        {
            lock (_deviceLocatorFactory)
            {
                if (_deviceLocator == null)
                {
                    _deviceLocator = _deviceLocatorFactory.Get();
                    // Change and Found share one handler, since both deliver the current device
                    // list.
                    _deviceLocator.DevicesChange += DevicesChange;
                    _deviceLocator.DevicesFound += DevicesChange;
                    _deviceLocator.DevicesLost += DevicesLost;
                }
                _deviceLocator.Start();
                Logger.Trace("Starting looking for G1 Tag writers");
            }
        }

        /// <summary>
        /// Takes the same lock as StartLookingForADevice; Dispose calls StopDeviceLocator directly.
        /// </summary>
        private void StopLookingForADevice()
        {
            lock (_deviceLocatorFactory)
            {
                StopDeviceLocator();
            }
        }

        /// <summary>
        /// Does nothing when no locator exists. Handlers are removed before Dispose, and the field
        /// is cleared so the next start builds a new locator.
        /// </summary>
        private void StopDeviceLocator()
        {
            if (_deviceLocator != null)
            {
                _deviceLocator.Stop();
                _deviceLocator.DevicesChange -= DevicesChange;
                _deviceLocator.DevicesFound -= DevicesChange;
                _deviceLocator.DevicesLost -= DevicesLost;
                _deviceLocator.Dispose();
                _deviceLocator = null;
                Logger.Trace("Stopped looking for G1 Tag writers");
            }
        }

        /// <summary>
        /// The setter only moves handlers; disposing the old service is left to callers. After
        /// wiring a new service it asks for the current state; a null response leaves State as it
        /// is.
        /// </summary>
        private IG1TagWriterDeviceService TagWriterDevice
        {
            get => _tagWriterDevice;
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
        /// Reading is enabled only while a tag is on the writer, which reports an asset tag as it
        /// does a G1 tag. Each change is forwarded to the active sub-view.
        /// </summary>
        private DeviceState State
        {
            get { return _state; }
            set
            {
                _state = value;
                if (ActiveItem != null) ActiveItem.OnTagWriterStateChanged(_state);
                CanRead = _state == DeviceState.TransponderFoundG1;

                // CanRead is an auto-property, so its change is announced here.
                this.NotifyOfPropertyChange(() => CanRead);
            }
        }

        public bool CanNavigateHome => true;
        /// <summary>
        /// Caliburn.Micro uses this by name as the guard of Read.
        /// </summary>
        public bool CanRead { get; set; }

        /// <summary>
        /// Moves the RequestRead handler from the old sub-view to the new one, then gives the new
        /// one the current State at once.
        /// </summary>
        public IAssetTagSubViewModel ActiveItem
        {
            get => _activeItem;
            set
            {
                if (_activeItem != null)
                {
                    _activeItem.RequestRead -= HandleReadRequest;
                }
                _activeItem = value;
                if (_activeItem != null)
                {
                    _activeItem.RequestRead += HandleReadRequest;
                    _activeItem.OnTagWriterStateChanged(State);
                }
                NotifyOfPropertyChange(() => ActiveItem);
            }
        }

        /// <summary>
        /// Runs only once and only when disposing. The device is disposed and detached first, so no
        /// device events arrive during the rest of teardown.
        /// </summary>
        public override void Dispose(bool disposing, bool disposed)
        {
            if (disposed) return;

            if (disposing)
            {
                if (TagWriterDevice != null)
                {
                    TagWriterDevice.Dispose();
                    TagWriterDevice = null;
                }

                // Must run before _messenger is cleared, since HideOverlay publishes through it.
                if (_isOverlayVisible) HideOverlay();
                if (_messenger != null)
                {
                    _messenger.Unsubscribe(this);
                    _messenger = null;
                }

                StopDeviceLocator();

                (ActiveItem as IDisposable).Dispose();
                _disposed = true;
            }
            base.Dispose(disposing, disposed);
        }

        /// <summary>
        /// On a culture change, re-raising ActiveItem makes the bound view show its localized text
        /// again.
        /// </summary>
        public void Handle(CultureChangeMessage message)
        {
            Logger.Trace("Handling message \"{0}\": {1}", message.GetType(), message.Change);
            if (message.Change == CultureChangeMessage.ChangeType.Changed)
            {
                NotifyOfPropertyChange(() => ActiveItem);
            }
        }

        public void NavigateBack()
        {
            _messenger.Publish(new GoBackMessage());
        }

        public void Read()
        {
            ReadData();
        }

        /// <summary>
        /// Runs the selection routine on a new locator, passing the current device. After it
        /// completes, the current connection is dropped and the chosen device is tried, with errors
        /// shown.
        /// </summary>
        public IEnumerable<IResult> SelectOtherDevice()
        {
            var routine = new SelectOtherBlockableDeviceRoutine(_deviceLocatorFactory.Get(), _messenger, TagWriterDevice?.Device, SelectBlockableDeviceViewModel.BlockableDeviceType.AssetTagWriter);
            yield return routine;

            ConnectedDevice = null;
            
            // Disables Read and tells the sub-view that no writer is attached.
            State = DeviceState.DeviceNoAvailable;

            if (TagWriterDevice != null)
            {
                // Detached before Dispose, so its Disconnected and state handlers are already
                // removed.
                var connection = TagWriterDevice;
                TagWriterDevice = null;
                connection.Dispose();
            }

            // If nothing usable was selected, the cast gives null and no attempt is made.
            TryConnectingToDevice(routine.SelectedDevice as G1TagWriterDeviceModel, true);
        }

        #region Content

        private void ShowOverlay()
        {
            _messenger.Publish(new ShellOverlayShowMessage(ShellOverlay.Content));
            _isOverlayVisible = true;
        }

        private void HideOverlay()
        {
            // The flag is cleared before publishing, so the overlay counts as hidden even if
            // publishing throws.
            _isOverlayVisible = false;
            _messenger.Publish(new ShellOverlayHideMessage(ShellOverlay.Content));
        }

        /// <summary>
        /// Routes a successful read. Contents the sub-view accepts are shown. An INVALID_TAG gets
        /// an info dialog that the tag is empty. Any other type gets an unknown-tag error.
        /// </summary>
        private void ReadData()
        {
            ReadTagAsync(response =>
            {
                if (response != null)
                {
                    if (ActiveItem.CanDisplayTag(response.tagContents, false))
                    {
                        ActiveItem.DisplayTag(response.tagContents);
                    }
                    else if (response.tagContents.tagType == G1TagContents.TagType.INVALID_TAG)
                    {
                        _serviceLocator.Resolve<ICoRoutineFactory>().InfoDialog(Resources.G1EmptyTagMessage).Execute();
                    }
                    else
                    {
                        ShowErrorMessage(Resources.AssetTagUnknownTagMessage);
                    }
                }
            });
        }

        /// <summary>
        /// Returns without an overlay or request when no writer is attached or no callback is
        /// given. The overlay is hidden first in the response callback, on every outcome.
        /// </summary>
        private void ReadTagAsync(Action<G1TagDataResponse> successAction)
        {
            if (TagWriterDevice == null) return;
            if (successAction == null) return;

            ShowOverlay();
            TagWriterDevice.Send<G1TagDataResponse>(new G1TagDataRequest(), (result, exception) =>
            {
                HideOverlay();
                if (exception != null)
                {
                    // An exception wins over any result.
                    ShowErrorMessage(Resources.MessageUnknownResponseHeader, exception.Message);
                    return;
                }
                if (result == null)
                {
                    // A null result with no exception is reported as a timeout.
                    ShowErrorMessage(Resources.MessageTimeout);
                    return;
                }
                if (result.results == G1TagDataResponse.Results.Success)
                {
                    successAction(result);
                }
                else if (result.results == G1TagDataResponse.Results.Fail_NotAuthorized)
                {
                    ShowErrorMessage(Resources.MessageUnknownResponseHeader, Resources.MessageTryM7Description);
                }
                else
                {
                    // Other failures are shown by their enum name.
                    ShowErrorMessage(result.results.ToString());
                }
            });
        }

        /// <summary>
        /// Shows nothing when no writer is attached, so an error from a read that ends after a
        /// disconnect is dropped.
        /// </summary>
        private void ShowErrorMessage(string message)
        {
            if (TagWriterDevice != null)
            {
                _serviceLocator.Resolve<ICoRoutineFactory>().ErrorDialog(message).Execute();
            }
        }

        private void ShowErrorMessage(string header, string message)
        {
            if (TagWriterDevice != null)
            {
                _serviceLocator.Resolve<ICoRoutineFactory>().ErrorDialog(header, message).Execute();
            }
        }

        private void OnStateChanged(object sender, G1TagWriterStateChangedEventArgs g1TagWriterStateChangedEventArgs)
        {
            State = g1TagWriterStateChangedEventArgs.State;
        }

        /// <summary>
        /// Takes the connection, detaches it and disposes it, then resets State and hides a pending
        /// read's overlay. The dialog appears only if a connection existed, so a second disconnect
        /// event shows none. Searching resumes afterwards.
        /// </summary>
        private void OnDisconnected(object sender, EventArgs eventArgs)
        {
            var connection = TagWriterDevice;
            TagWriterDevice = null;
            connection?.Dispose();
            
            State = DeviceState.DeviceNoAvailable;

            if (_isOverlayVisible) HideOverlay();

            if (connection != null)
            {
                _serviceLocator.Resolve<ICoRoutineFactory>().ErrorDialog(Resources.G1TagWriterDisconnected, string.Empty).Execute();
            }
            ConnectedDevice = null;
            StartLookingForADevice();
        }

        #endregion

        /// <summary>
        /// Sub-view read requests take the same path as the Read action.
        /// </summary>
        private void HandleReadRequest(object sender, ReadRequestEventArgs args)
        {
            ReadData();
        }
    }
}
