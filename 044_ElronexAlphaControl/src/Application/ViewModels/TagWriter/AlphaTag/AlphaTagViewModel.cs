/*
 * Hosts the tag writer screens and owns the connection to one local tag writer. A device locator
 * reports devices, and the first tag writer on the local node is connected. Scanning stops while
 * connecting or connected, and it restarts after a failed connect or a disconnect. Assigning
 * TagWriterDevice rebuilds the sub-view-models, each of which gets ReadData and WriteData as its
 * read and write actions; these send through the device service behind a shell overlay. A read
 * reply goes to the screen whose AlphaTagMessage attribute matches it, while status replies only
 * show a message. Dispose tears all of this down once.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Reflection;
using Caliburn.Micro;
using Elronex.A2.Core.AlphaPersonalNetwork;
using Elronex.AlphaControl.Application.Coroutines;
using Elronex.AlphaControl.Application.Messages;
using Elronex.AlphaControl.Application.ViewModels.Dialogs;
using Elronex.AlphaControl.Domain;
using Elronex.AlphaControl.Domain.AlphaService;
using Elronex.AlphaControl.Domain.AlphaService.RemoteDeviceServices;
using Elronex.AlphaControl.Domain.Models;
using Elronex.AlphaControl.Infrastructure.AlphaService;
using Elronex.AlphaControl.Infrastructure.AlphaService.TagWriter;
using Elronex.AlphaControl.Services;
using Elronex.AlphaService.Messages;
using Elronex.Device.TagWriter.Messages;
using Elronex.Device.TagWriter.Messages.Device;
using Elronex.Library;
using Elronex.Library.Extensions;
using NLog;

namespace Elronex.AlphaControl.Application.ViewModels.TagWriter.AlphaTag
{
    [PartCreationPolicy(CreationPolicy.NonShared)]
    [Export(typeof(AlphaTagViewModel))]
    public class AlphaTagViewModel : Conductor<IAlphaTagSubViewModel>.Collection.OneActive, ITagWriterDeviceViewModel, IHandle<CultureChangeMessage>
    {
        private readonly Logger Logger;
        private IAlphaTagWriterDeviceService _tagWriterDeviceService;
        private IAppPrincipal _principal;
        private IEventAggregator _messenger;
        private bool _disposed;
        /// <summary>
        /// Tracks the overlay shown by ReadData or WriteData, so that Dispose can hide one that is
        /// still up.
        /// </summary>
        private bool _isOverlayVisible;
        private IBlockableDeviceLocator _deviceLocator;
        private readonly IBlockableDeviceLocatorFactory _deviceLocatorFactory;
        /// <summary>
        /// Set while a Connect call is pending, so that a second discovery or selection cannot
        /// start another connection.
        /// </summary>
        private bool _isConnecting;
        /// <summary>
        /// Holds every imported sub-view-model; Items holds the subset shown for the current
        /// device.
        /// </summary>
        private IEnumerable<IAlphaTagSubViewModel> _subViewModelItems;

        [ImportingConstructor]
        public AlphaTagViewModel(IAppPrincipal principal, IEventAggregator messenger, IBlockableDeviceLocatorFactory deviceLocatorFactory, [ImportMany]IEnumerable<IAlphaTagSubViewModel> items)
        {
            // The protobuf message types from the assembly that holds IAlphaTag are registered
            // with the serializer before any device traffic starts.
            var assembly = Assembly.GetAssembly(typeof(IAlphaTag));
            Serializer.Instance.AppendProtoBufsFromAssembly(assembly);
            DisplayName = Properties.Resources.TagWriterHeader;

            _deviceLocatorFactory = deviceLocatorFactory;
            Logger = NLogManager.GetLogger(GetType());

            Logger.Trace("Creating ViewModel \"{0}\"", GetType().FullName);
            foreach (var item in items)
            {
                Logger.Trace("Imported alphatag ViewModel: {0}", item.GetType().FullName);
            }

            _subViewModelItems = items;

            _principal = principal;
            _messenger = messenger;
            // Subscribing routes CultureChangeMessage to Handle; Dispose unsubscribes.
            _messenger.Subscribe(this);

            _deviceLocator = _deviceLocatorFactory.Get();
            _deviceLocator.Refresh();

            // With no device yet, this leaves only the welcome screen active.
            RefreshSubViewModels();
            StartDeviceLocator();
        }

        /// <summary>
        /// The finalizer runs the same cleanup as Dispose unless Dispose already ran.
        /// </summary>
        ~AlphaTagViewModel()
        {
            Logger.Trace("Finishing ViewModel \"{0}\"", GetType().FullName);
            Dispose(false, ref _disposed);
        }

        public IAlphaTagWriterDeviceService TagWriterDevice
        {
            get
            {
                return _tagWriterDeviceService;
            }

            set
            {
                // The previous service is unhooked and disposed before it is replaced, so
                // assigning null also disposes the current connection.
                if (_tagWriterDeviceService != null)
                {
                    _tagWriterDeviceService.Disconnected -= OnDisconnected;
                    _tagWriterDeviceService.Dispose();
                }
                _tagWriterDeviceService = value;
                if (value != null)
                {
                    _tagWriterDeviceService.Disconnected += OnDisconnected;
                }
                // The set of sub-view-models depends on the device, so it is rebuilt on every
                // assignment.
                RefreshSubViewModels();
                NotifyOfPropertyChange(() => TagWriterDevice);
            }
        }

        public void StartDeviceLocator()
        {
            if (_deviceLocator == null) return;
            _deviceLocator.Start();
            // Each Start subscribes to DevicesFound and StopDeviceLocator unsubscribes, so the two
            // calls must stay paired.
            _deviceLocator.DevicesFound += OnDeviceFound;
        }

        private void OnDeviceFound(IEnumerable<IBlockableDevice> devices)
        {
            // Discovery is ignored while a device is connected. Only a tag writer on the local
            // node is taken, and a failed connect from here stays silent.
            if (TagWriterDevice != null) return;
            var device = devices.OfType<IAlphaTagWriterDevice>().FirstOrDefault(IsLocalDevice);
            if (device == null) return;
            TryConnectingToDevice(new AlphaTagWriterDeviceModel(device), false);
        }

        private void TryConnectingToDevice(AlphaTagWriterDeviceModel alphaDevice, bool promptOnFail)
        {
            // The call is ignored for a null device, such as a cancelled selection or a selection
            // that is not an AlphaTagWriterDeviceModel. It is also ignored while a connect is
            // pending.
            if (alphaDevice != null && !_isConnecting)
            {
                _isConnecting = true;
                var deviceService = IoC.Get<IAlphaTagWriterDeviceService>();

                // Scanning stops so that no further DevicesFound events arrive during the attempt.
                StopDeviceLocator();
                deviceService.Connect(alphaDevice, (TagWriterConnectResult result, Exception exception) =>
                {
                    if (TagWriterConnectResult.Success == result)
                    {
                        // Assigning the property hooks Disconnected and rebuilds the
                        // sub-view-models.
                        TagWriterDevice = deviceService;
                    }
                    else
                    {
                        // Dispose in background thread
                        Invoke.Async(deviceService.Dispose);
                        // After a failure, scanning resumes. Only a device the user chose reports
                        // the result name.
                        StartDeviceLocator();
                        if (promptOnFail)
                        {
                            Coroutine.BeginExecute(new MessengerErrorRoutine(result.ToString()).GetEnumerator());
                        }
                    }
                    // The flag is cleared for both outcomes, so later attempts are allowed.
                    _isConnecting = false;
                });
            }
        }

        private bool IsLocalDevice(IAlphaTagWriterDevice device)
        {
            return IoC.Get<IAlphaPersonalNetworkService>().IsLocalNode(device.Node);
        }

        public void StopDeviceLocator()
        {
            if (_deviceLocator == null) return;
            _deviceLocator.Stop();
            _deviceLocator.DevicesFound -= OnDeviceFound;
        }

        private void OnDisconnected(object sender, EventArgs eventArgs)
        {
            // Clearing the device disposes the service and returns to the welcome screen before
            // scanning resumes.
            TagWriterDevice = null;
            Coroutine.BeginExecute(new MessengerErrorRoutine(Properties.Resources.TagWriterDisconnected, string.Empty).GetEnumerator());
            StartDeviceLocator();
        }

        public void Dispose()
        {
            Logger.Trace("Disposing ViewModel \"{0}\"", GetType().FullName);
            Dispose(true, ref _disposed);
            GC.SuppressFinalize(this);
        }

        public virtual void Dispose(bool disposing, ref bool disposed)
        {
            // The flag is set by reference first, so a repeated call from Dispose or the finalizer
            // returns at once.
            if (disposed) return;
            disposed = true;
            StopDeviceLocator();
            if (TagWriterDevice != null)
            {
                TagWriterDevice.Dispose();
                TagWriterDevice = null;
            }
            // The overlay is hidden while _messenger is still set, because HideOverlay publishes
            // through it.
            if (_isOverlayVisible) HideOverlay();
            if (_messenger != null)
            {
                _messenger.Unsubscribe(this);
                _messenger = null;
            }
            // Sub-view-models that implement IDisposable are disposed together with the conductor.
            foreach (var item in Items.OfType<IDisposable>())
            {
                item.Dispose();
            }
            _principal = null;
        }

        public void Handle(CultureChangeMessage message)
        {
            Logger.Trace("Handling message \"{0}\": {1}", message.GetType(), message.Change);

            if (message.Change == CultureChangeMessage.ChangeType.Changed)
            {
                // Raising ActiveItem makes bindings on the active screen read it again after a
                // culture change.
                NotifyOfPropertyChange(() => ActiveItem);
            }
        }

        public void Back()
        {
            // After Dispose the messenger is null, so Back does nothing.
            if (null != _messenger)
            {
                _messenger.Publish(new GoBackMessage());
            }
        }

        public void Read()
        {
            ReadData();
        }

        public void Write()
        {
            // Write and Reset defer to the active screen only when that screen allows the action.
            if (ActiveItem != null 
                && ActiveItem.CanWrite)
            {
                ActiveItem.Write();
            }
        }

        public void Reset()
        {
            if (ActiveItem != null && ActiveItem.CanReset)
            {
                ActiveItem.Reset();
            }
        }

        public IEnumerable<IResult> SelectOtherDevice()
        {
            var routine = new SelectOtherBlockableDeviceRoutine(_deviceLocatorFactory.Get(), _messenger, TagWriterDevice?.Device, SelectBlockableDeviceViewModel.BlockableDeviceType.TagWriter);
            // The coroutine resumes here after the selection routine completes.
            yield return routine;

            if (TagWriterDevice != null)
            {
                // The current connection is dropped before trying the chosen device. A failure
                // then shows its result, because promptOnFail is true.
                var service = TagWriterDevice;
                TagWriterDevice = null;
                service.Dispose();
            }

            TryConnectingToDevice(routine.SelectedDevice as AlphaTagWriterDeviceModel, true);
        }

        protected override void ChangeActiveItem(IAlphaTagSubViewModel newItem, bool closePrevious)
        {
            base.ChangeActiveItem(newItem, closePrevious);
        }

        private void RefreshSubViewModels()
        {
            // Items is rebuilt from scratch, so no screen from an earlier device remains.
            Items.Clear();
            if (_tagWriterDeviceService == null)
            {
                ActiveItem = _subViewModelItems.FirstOrDefault(item => item is AlphaTagWelcomeViewModel) as AlphaTagWelcomeViewModel;
            }
            else
            {
                // For a device whose description IsFirehawkDevice accepts, only IM7SubViewModel
                // screens are listed, in ListIndex order; otherwise all screens are listed.
                if (AlphaTagWriterDevice.IsFirehawkDevice(_tagWriterDeviceService.Device.Description))
                {
                    Items.AddRange(_subViewModelItems.Where(item => item is IM7SubViewModel).OrderBy(item => item.ListIndex));
                }
                else
                {
                    Items.AddRange(_subViewModelItems.OrderBy(item => item.ListIndex));
                }
                foreach (var item in Items)
                {
                    // Each listed screen reads and writes through this conductor, which owns the
                    // device service.
                    item.ReadAction = ReadData;
                    item.WriteAction = WriteData;
                }

                // The welcome screen is taken from all imported screens, not only from the listed
                // ones.
                var welcomeViewModel = _subViewModelItems.FirstOrDefault(item => item is AlphaTagWelcomeViewModel) as AlphaTagWelcomeViewModel;
                ActiveItem = welcomeViewModel;
            }
        }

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
            if (TagWriterDevice == null) return;
            // The overlay stays up until OnDataRead hides it.
            ShowOverlay();
            TagWriterDevice.Send<object>(new AlphaTagDataRequest(), OnDataRead);
        }

        private void WriteData(object message)
        {
            if (TagWriterDevice == null) return;
            ShowOverlay();
            TagWriterDevice.Send(message, (object result, Exception exception) =>
            {
                // The overlay is hidden first, so it goes away on every outcome.
                HideOverlay();
                if (exception != null)
                {
                    Coroutine.BeginExecute(new MessengerErrorRoutine(Properties.Resources.MessageUnknownResponseHeader, exception.Message).GetEnumerator());
                    return;
                }
                // Ok shows nothing, Timeout shows the timeout message, and other codes show their
                // enum name. Any result that is not a TagWriterDeviceResponse, null included, is
                // reported as a timeout.
                var deviceResponse = result as TagWriterDeviceResponse;
                if (deviceResponse != null)
                {
                    switch (deviceResponse.error_code)
                    {
                        case TagWriterDeviceResponse.ErrorCode.Ok:
                            break;

                        case TagWriterDeviceResponse.ErrorCode.Timeout:
                            Coroutine.BeginExecute(new MessengerErrorRoutine(Properties.Resources.MessageTimeout).GetEnumerator());
                            break;

                        default:
                            Coroutine.BeginExecute(new MessengerErrorRoutine(deviceResponse.error_code.ToString()).GetEnumerator());
                            break;
                    }
                }
                else
                {
                    Coroutine.BeginExecute(new MessengerErrorRoutine(Properties.Resources.MessageTimeout).GetEnumerator());
                }
            });
        }

        private void OnDataRead(object result, Exception exception)
        {
            HideOverlay();
            if (exception != null)
            {
                // A failed read returns to the welcome screen before showing the exception
                // message.
                ActiveItem = Items.FirstOrDefault(item => item is AlphaTagWelcomeViewModel) as AlphaTagWelcomeViewModel;
                Coroutine.BeginExecute(new MessengerErrorRoutine(Properties.Resources.MessageUnknownResponseHeader, exception.Message).GetEnumerator());
                return;
            }
            // A device response here carries only a status and leaves the active screen unchanged.
            var deviceResponse = result as TagWriterDeviceResponse;
            if (deviceResponse != null)
            {
                switch (deviceResponse.error_code)
                {
                    case TagWriterDeviceResponse.ErrorCode.Ok:
                        break;

                    case TagWriterDeviceResponse.ErrorCode.Timeout:
                        Coroutine.BeginExecute(new MessengerErrorRoutine(Properties.Resources.MessageTimeout).GetEnumerator());
                        break;

                    default:
                        Coroutine.BeginExecute(new MessengerErrorRoutine(deviceResponse.error_code.ToString()).GetEnumerator());
                        break;
                }
            }
            else
            {
                // Any other result is a tag payload. The first screen whose AlphaTagMessage
                // attribute Match accepts it becomes active and receives it; for example, the
                // firefighter name screen declares AlphaTagFirefighterName.
                foreach (var item in Items)
                {
                    var attribute = item.GetType().GetAttribute<AlphaTagMessageAttribute>();
                    if (attribute != null && attribute.Match(result))
                    {
                        ActiveItem = item;
                        item.SetData(result);
                        return;
                    }
                }
                // When no screen matched, null means no answer and is shown as a timeout.
                // TagWriterRawData gets its own hint, and any other type is named in the message.
                ActiveItem = Items.FirstOrDefault(item => item is AlphaTagWelcomeViewModel) as AlphaTagWelcomeViewModel;
                if (result == null)
                {
                    Coroutine.BeginExecute(new MessengerErrorRoutine(Properties.Resources.MessageTimeout).GetEnumerator());
                }
                else
                {
                    if (result is TagWriterRawData)
                    {
                        Coroutine.BeginExecute(new MessengerErrorRoutine(Properties.Resources.MessageUnknownResponseHeader, Properties.Resources.MessageTryG1Description).GetEnumerator());
                    }
                    else
                    {
                        Coroutine.BeginExecute(new MessengerErrorRoutine(Properties.Resources.MessageUnknownResponseHeader, result.GetType().ToString()).GetEnumerator());
                    }
                }
            }
        }
    }
}
