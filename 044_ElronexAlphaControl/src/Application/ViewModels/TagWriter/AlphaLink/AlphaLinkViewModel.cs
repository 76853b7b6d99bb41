/*
 * Runs a screen for one local tag writer device: it finds the device, connects to it, sends
 * request messages to it, and sends each reply to the method that handles that reply type. A
 * device locator runs until a device connects, and starts again when the link fails or drops. Each
 * connection gets new device-data and settings sub view models, and the settings model sends its
 * requests back through SendData. A normal read goes device data first, then settings, and only
 * the settings reply sets the data link active, which enables writing. Settings writes, self tests
 * and downloaded logs can be saved to a database, and a download with new logs hands the open
 * connection to a log screen.
 */
using Caliburn.Micro;
using Elronex.A2.Core.AlphaPersonalNetwork;
using Elronex.AlphaControl.Domain;
using Elronex.AlphaControl.Domain.AlphaService;
using Elronex.AlphaControl.Domain.AlphaService.RemoteDeviceServices;
using Elronex.AlphaControl.Domain.Models;
using Elronex.AlphaControl.Foundation.CaliburnMicro;
using Elronex.Library.Extensions;
using NLog;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Elronex.Device.TagWriter.Messages;
using Elronex.Device.TagWriter.Messages.Device;
using Elronex.AlphaControl.Infrastructure.AlphaService;
using Elronex.AlphaControl.Infrastructure.AlphaService.TagWriter;
using Elronex.AlphaControl.Properties;
using Elronex.Library.Settings;
using Elronex.AlphaService.Database;
using Elronex.AlphaService.Database.Messages;
using Elronex.ServiceBus;
using Elronex.AlphaControl.Application.Messages;
using Elronex.AlphaControl.Application.Coroutines;
using Elronex.AlphaControl.Domain.Models.Bottles;
using System.ComponentModel;

using Elronex.AlphaService.Database.Models;
using Elronex.AlphaControl.Business_Infrastructure;
using Elronex.AlphaControl.Application.ViewModels.Filtering;
using Elronex.AlphaControl.Reports.Domain;
using Elronex.AlphaControl.Application.ViewModels.Dialogs;
using System.Windows;

namespace Elronex.AlphaControl.Application.ViewModels.TagWriter.AlphaLink
{
    [Export(typeof(AlphaLinkViewModel))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class AlphaLinkViewModel : ViewModelBase, ITagWriterDeviceViewModel, IHandle<CultureChangeMessage>
    {
        private IAppPrincipal _principal;
        /// <summary>
        /// Maps each request type to the handler that expects its reply type. SendData looks up the
        /// last request sent and only accepts a reply of the registered type.
        /// </summary>
        private readonly IDictionary<Type, IResponseMessageHandler> _messageDictionary = new Dictionary<Type, IResponseMessageHandler>();
        private IAlphaTagWriterDeviceService _tagWriterDevice;
        private IBlockableDeviceLocator _deviceLocator;
        private readonly IBlockableDeviceLocatorFactory _deviceLocatorFactory;
        /// <summary>
        /// Set while a connect attempt is running, so a found-device event and a user selection
        /// cannot start two connects at once.
        /// </summary>
        private bool _isConnecting;
        private IEventAggregator _messenger;
        /// <summary>
        /// True only after a get-settings reply has loaded the settings. Cleared when a new
        /// connection starts and when the device reports SCOUT_NOT_CONNECTED. Gates CanWrite and
        /// IsValidData.
        /// </summary>
        private bool _isDataLinkActive;
        /// <summary>
        /// Type of the request that is waiting for a reply. It is the key into _messageDictionary
        /// when the reply arrives.
        /// </summary>
        private Type _lastMessageSent;
        /// <summary>
        /// Tracks whether this screen has shown the shell overlay, so Dispose can hide it if a
        /// request is still waiting.
        /// </summary>
        private bool _isOverlayVisible;
        /// <summary>
        /// Settings from the last get-settings reply. ReceiveSetSettingsResponse uses them as the
        /// old values in change-log entries, so they must be loaded before a set-settings reply
        /// arrives.
        /// </summary>
        private AlphaScoutGetSettingsResponse _oldData;
        /// <summary>
        /// Serial id from the last device-data reply, stored as key1 on settings change-log
        /// entries.
        /// </summary>
        private int _serialNumber;
        /// <summary>
        /// False when debug settings ask for mock user-management data. Database logging of
        /// settings changes depends on it, and so does registering the database message types,
        /// which Dispose removes again.
        /// </summary>
        private readonly bool _useDatabase;
        /// <summary>
        /// Set just before the re-read that follows a settings write, so the device-data reply
        /// shows a success message instead of starting another settings read.
        /// </summary>
        private bool _readDeviceDataAfterSetSettings = false;

        [ImportingConstructor]
        public AlphaLinkViewModel(IAppPrincipal principal, IEventAggregator messenger, IBlockableDeviceLocatorFactory deviceLocatorFactory)
        {
            // Registers the tag message types with the shared serializer so replies from the
            // device can be deserialized.
            AlphaService.Messages.Serializer.Instance.AppendProtoBufsFromAssembly(typeof(IAlphaTag).Assembly);
            base.DisplayName = Properties.Resources.MainMenuItemAlphaLinkHeader;
            Logger.Trace("Creating ViewModel \"{0}\"", base.GetType().FullName);
            _deviceLocatorFactory = deviceLocatorFactory;
            _principal = principal;
            _messenger = messenger;
            _messenger.Subscribe(this);

            // One entry per request. The lambda in SendData matches a reply to its request by this
            // table. A request type missing from it gets the "unknown response" error for any
            // reply.
            _messageDictionary.Add(typeof(AlphaScoutDeviceDataRequest), new ResponseMessageHandler<AlphaScoutDeviceDataResponse>()
            {
                OnReceive = ReceiveDeviceDataResponse
            });

            _messageDictionary.Add(typeof(AlphaScoutReadLogRequest), new ResponseMessageHandler<AlphaScoutReadLogResponse>()
            {
                OnReceive = ReceiveReadLogResponse
            });

            _messageDictionary.Add(typeof(AlphaScoutSelfTestRequest), new ResponseMessageHandler<AlphaScoutSelfTestResponse>()
            {
                OnReceive = ReceiveSelfTestResponse
            });

            _messageDictionary.Add(typeof(AlphaScoutClearMemoryRequest), new ResponseMessageHandler<AlphaScoutClearMemoryResponse>()
            {
                OnReceive = ReceiveClearMemoryResponse
            });

            _messageDictionary.Add(typeof(AlphaScoutResetRequest), new ResponseMessageHandler<AlphaScoutResetResponse>()
            {
                OnReceive = ReceiveResetResponse
            });

            _messageDictionary.Add(typeof(AlphaScoutGetSettingsRequest), new ResponseMessageHandler<AlphaScoutGetSettingsResponse>()
            {
                OnReceive = ReceiveGetSettingsResponse
            });

            _messageDictionary.Add(typeof(AlphaScoutSetSettingsRequest), new ResponseMessageHandler<AlphaScoutSetSettingsResponse>()
            {
                OnReceive = ReceiveSetSettingsResponse
            });

            // A debug setting selects database or mock mode once, at construction time.
            DebugSettings settings = IoC.Get<ISettings>().Read(new DebugSettings());
            _useDatabase = !settings.UseMockDataForUserManagement;

            if (_useDatabase)
            {
                AlphaService.Messages.Serializer.Instance.AppendProtoBufsFromAssembly(typeof(IDatabaseMessage).Assembly);
            }

            // No device is connected yet, so RefreshSubViewModels sets both sub view models to
            // null before the search starts.
            _deviceLocator = _deviceLocatorFactory.Get();
            _deviceLocator.Refresh();
            RefreshSubViewModels();
            StartDeviceLocator();
        }

        public IAlphaTagWriterDeviceService TagWriterDevice
        {
            get { return _tagWriterDevice; }
            // The old service is unhooked and disposed before the new one is stored, so a dropped
            // connection never calls back into this screen. Setting null is how a connection is
            // torn down.
            set
            {
                if (_tagWriterDevice != null)
                {
                    _tagWriterDevice.Disconnected -= OnDisconnected;
                    _tagWriterDevice.DeviceError -= OnDeviceError;
                    _tagWriterDevice.Dispose();
                }

                _tagWriterDevice = value;

                if (value != null)
                {
                    _tagWriterDevice.Disconnected += OnDisconnected;
                    _tagWriterDevice.DeviceError += OnDeviceError;
                }

                // Every connection change rebuilds the sub view models for the new device type, or
                // clears them when the value is null.
                RefreshSubViewModels();

                NotifyOfPropertyChange(() => TagWriterDevice);
                // An empty property name tells bindings that every property may have changed,
                // which updates CanWrite and IsValidData too.
                NotifyOfPropertyChange(string.Empty);
            }
        }

        public bool CanWrite { get { return _isDataLinkActive; } }

        /// <summary>
        /// Writing is valid only while the link is active and the settings model reports no
        /// validation error. SettingsPropertyChanged re-raises this on every settings change.
        /// </summary>
        public bool IsValidData
        {
            get { return (_isDataLinkActive && ViewModelSettings != null && string.IsNullOrEmpty(ViewModelSettings.Error)); }
        }

        public IAlphaLinkSubViewModel ViewModelDeviceData { get; set; }

        public AlphaLinkSettingsViewModel ViewModelSettings { get; set; }

        /// <summary>
        /// DevicesFound is subscribed on each start and removed on each stop, so OnDeviceFound only
        /// runs while the search is on.
        /// </summary>
        public void StartDeviceLocator()
        {
            if (_deviceLocator == null) return;

            _deviceLocator.Start();
            _deviceLocator.DevicesFound += OnDeviceFound;
        }

        /// <summary>
        /// Connects on its own to the first found tag writer that sits on the local network node,
        /// without an error prompt if the connect fails.
        /// </summary>
        private void OnDeviceFound(IEnumerable<IBlockableDevice> devices)
        {
            // A search result is ignored once a device is connected.
            if (TagWriterDevice != null) return;

            IAlphaTagWriterDevice device = devices.OfType<IAlphaTagWriterDevice>().FirstOrDefault(IsLocalDevice);

            if (device == null) return;

            TryConnectingToDevice(new AlphaTagWriterDeviceModel(device), false);
        }

        public void StopDeviceLocator()
        {
            if (_deviceLocator == null) return;
            _deviceLocator.Stop();
            _deviceLocator.DevicesFound -= OnDeviceFound;
        }

        /// <summary>
        /// Reached when the connected device drops. Setting the property to null unhooks and
        /// disposes the service and clears the sub view models, and then the search starts again
        /// for a reconnect.
        /// </summary>
        private void OnDisconnected(object sender, EventArgs eventArgs)
        {
            TagWriterDevice = null;

            Coroutine.BeginExecute(new MessengerErrorRoutine(
                Resources.TagWriterDisconnected, string.Empty).GetEnumerator());

            StartDeviceLocator();
        }

        /// <summary>
        /// The handler moves to a background task and then to the UI thread, because it changes
        /// bindable state. Only SCOUT_NOT_CONNECTED is handled, and it turns off the data link
        /// until settings are read again.
        /// </summary>
        private void OnDeviceError(object sender, TagWriterDeviceErrorArgs e)
        {
            Elronex.Library.Extensions.Invoke.Async(() => Execute.OnUIThread(() =>
            {
                switch (e.ErrorCode)
                {
                    case (TagWriterDeviceResponse.ErrorCode.SCOUT_NOT_CONNECTED):
                        _isDataLinkActive = false;
                        NotifyOfPropertyChange(() => CanWrite);
                        NotifyOfPropertyChange(() => IsValidData);
                        break;
                }
            }));
        }

        /// <summary>
        /// Tears down in this order: serializer registrations, overlay, search, connection,
        /// messenger subscription, sub view models, principal, then base disposal.
        /// </summary>
        public override void Dispose(bool disposing, bool disposed)
        {
            if (_useDatabase)
            {
                AlphaService.Messages.Serializer.Instance.RemoveProtoBufsFromAssembly(typeof(IDatabaseMessage).Assembly);
            }

            if (_isOverlayVisible)
            {
                HideOverlay();
            }

            StopDeviceLocator();

            if (TagWriterDevice != null)
            {
                TagWriterDevice.Dispose();
                TagWriterDevice = null;
            }

            if (_messenger != null)
            {
                _messenger.Unsubscribe(this);
                _messenger = null;
            }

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

            base.Dispose(disposing, disposed);
        }

        /// <summary>
        /// A culture change is only logged here.
        /// </summary>
        public void Handle(CultureChangeMessage message)
        {
            Logger.Trace("Handling message \"{0}\": {1}", message.GetType(), message.Change);
        }

        public void PrintSettings()
        {
            ViewModelSettings.PrintSettings();
        }

        public void ExportSettings()
        {
            ViewModelSettings.ExportSettings();
        }

        /// <summary>
        /// Navigation back needs the messenger. After Dispose has set it to null, Back does
        /// nothing.
        /// </summary>
        public void Back()
        {
            if (_messenger != null)
            {
                _messenger.Publish(new GoBackMessage());
                Dispose();
            }
        }

        public void Write()
        {
            ViewModelSettings.Write();
        }

        public void Read()
        {
            SendData(new AlphaScoutDeviceDataRequest());
        }

        public void ShowLog()
        {
            SendData(new AlphaScoutReadLogRequest());
        }

        /// <summary>
        /// Opens the datalog list filtered to alphaScout logs. Its callback returns to a new
        /// AlphaLink screen, built with a new locator factory for the personal network.
        /// </summary>
        public void OpenLogFile()
        {
            AlphaLinkViewModelFactory alphaviewFactory = new AlphaLinkViewModelFactory();
            var datalog = new DatalogFilteredViewModel(new FilteredDatalogSettings() { IsAlphaScout = true }, (msg) => { msg.Publish(
            new ShellSetActiveItem(alphaviewFactory.GetViewModel(new BlockableDeviceLocatorFactoryAlphaLink(IoC.Get<IAlphaPersonalNetworkService>())))); });

            _messenger.Publish(new ShellSetActiveItem(datalog));
        }

        /// <summary>
        /// A Caliburn coroutine: the clear-memory request is sent only after the confirmation
        /// result has completed.
        /// </summary>
        public IEnumerator<IResult> ClearLog()
        {
            yield return new MessengerConfirmationRoutine(
                Properties.Resources.MessageAlphaScoutClearMemoryConfirmHeader,
                Properties.Resources.MessageAlphaScoutClearMemoryConfirmDescription);

            yield return new ActionCoroutine(() => SendData(new AlphaScoutClearMemoryRequest()));
        }

        public IEnumerator<IResult> Reset()
        {
            yield return new MessengerConfirmationRoutine(
                Properties.Resources.MessageAlphaScoutResetConfirmHeader,
                Properties.Resources.MessageAlphaScoutResetConfirmDescription);

            yield return new ActionCoroutine(() => SendData(new AlphaScoutResetRequest()));
        }

        public void SelfTest()
        {
            SendData(new AlphaScoutSelfTestRequest());
        }

        public void SettingsLoadDefault()
        {
            ViewModelSettings.LoadDefault();
        }

        public void SettingsSaveDefault()
        {
            ViewModelSettings.SaveDefault();
        }

        public void SettingsReset()
        {
            ViewModelSettings.Reset();
        }

        /// <summary>
        /// Lets the user pick another tag writer. After the selection routine finishes, the current
        /// connection is dropped and a connect is tried with the picked device, with an error
        /// prompt on failure.
        /// </summary>
        public IEnumerable<IResult> SelectOtherDevice()
        {
            // Uses a new locator from the factory so the picker searches on its own, and passes
            // the current device so the picker knows it.
            var routine = new SelectOtherBlockableDeviceRoutine(
                _deviceLocatorFactory.Get(),
                _messenger,
                TagWriterDevice != null ? TagWriterDevice.Device : null,
                SelectBlockableDeviceViewModel.BlockableDeviceType.TagWriter);
            yield return routine;

            if (TagWriterDevice != null)
            {
                var delete = TagWriterDevice;
                TagWriterDevice = null;
                delete.Dispose();
            }
            // If nothing was picked, or the pick is not an AlphaTagWriterDeviceModel, the cast
            // gives null and TryConnectingToDevice does nothing. In that case the screen stays
            // disconnected.
            TryConnectingToDevice(routine.SelectedDevice as AlphaTagWriterDeviceModel, true);
        }

        /// <summary>
        /// Disposes the sub view models of the last connection and builds new ones for the device
        /// type taken from the connected device's description.
        /// </summary>
        private void RefreshSubViewModels()
        {
            
            if (ViewModelDeviceData != null)
            {
                ViewModelDeviceData.Dispose();
                ViewModelDeviceData = null;
            }

            ViewModelDeviceData = TagWriterDevice == null
                ? null
                : new AlphaLinkDeviceDataViewModel(AlphaTagWriterDevice.GetDeviceType(TagWriterDevice.Device.Description));

            // The old settings model loses its SendData delegate and change handler before
            // disposal, so it can no longer send through this screen or trigger its notifications.
            if (ViewModelSettings != null)
            {
                ViewModelSettings.SendData = null;
                ViewModelSettings.PropertyChanged -= SettingsPropertyChanged;
                ViewModelSettings.Dispose();
                ViewModelSettings = null;
            }

            ViewModelSettings = TagWriterDevice == null
                ? null
                : new AlphaLinkSettingsViewModel(AlphaTagWriterDevice.GetDeviceType(TagWriterDevice.Device.Description));

            if (ViewModelSettings != null)
            {
                // The settings model sends its requests through SendData. Its replies therefore
                // pass through the same overlay, matching and error handling as this screen's own
                // requests.
                ViewModelSettings.SendData = SendData;
                ViewModelSettings.PropertyChanged += SettingsPropertyChanged;
            }

            NotifyOfPropertyChange(() => ViewModelDeviceData);
            NotifyOfPropertyChange(() => ViewModelSettings);
        }

        private void SettingsPropertyChanged(object sender, PropertyChangedEventArgs args)
        {
            NotifyOfPropertyChange(() => IsValidData);
        }

        /// <summary>
        /// promptOnFail is false for automatic connects and true for user picks, so only a failed
        /// user choice shows an error.
        /// </summary>
        private void TryConnectingToDevice(AlphaTagWriterDeviceModel alphaDevice, bool promptOnFail)
        {
            if (alphaDevice != null && !_isConnecting)
            {
                _isConnecting = true;
                IAlphaTagWriterDeviceService deviceService = IoC.Get<IAlphaTagWriterDeviceService>();
                // The search stops during the attempt. It restarts only if the connect fails or
                // the device later disconnects.
                StopDeviceLocator();
                deviceService.Connect(alphaDevice, (result, exception) =>
                {
                    // On success the link stays inactive until the settings have been read, so
                    // writing is not possible right after connecting.
                    if (result == TagWriterConnectResult.Success)
                    {
                        _isDataLinkActive = false;
                        TagWriterDevice = deviceService;
                    }
                    else
                    {
                        // A failed service is disposed on a background task.
                        Elronex.Library.Extensions.Invoke.Async(deviceService.Dispose);
                        StartDeviceLocator();

                        if (promptOnFail)
                        {
                            Coroutine.BeginExecute(new MessengerErrorRoutine(result.ToString()).GetEnumerator());
                        }
                    }
                    // Cleared on both paths, so the next search result or user pick can try to
                    // connect again.
                    _isConnecting = false;
                });
            }
        }

        private bool IsLocalDevice(IAlphaTagWriterDevice device)
        {
            return IoC.Get<IAlphaPersonalNetworkService>().IsLocalNode(device.Node);
        }

        /// <summary>
        /// The flag is set after publishing, and HideOverlay clears it before publishing, so
        /// Dispose only hides an overlay this screen showed.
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
        /// Does nothing when no device is connected. Otherwise it shows the overlay, remembers the
        /// request type and sends the request. Every reply then goes through the callback below.
        /// </summary>
        private void SendData(object message)
        {

            if (TagWriterDevice != null)
            {
                ShowOverlay();

                _lastMessageSent = message.GetType();
                Logger.Info("Sending message = {0}", _lastMessageSent);

                TagWriterDevice.Send(message, (result, exception) =>
                {
                    // A read-log reply with is_alive set is a keep-alive. The callback returns
                    // false and leaves the overlay and the waiting request type as they are. Every
                    // other path hides the overlay and returns true.
                    AlphaScoutReadLogResponse status = result as AlphaScoutReadLogResponse;
                    if (status != null && status.is_alive)
                    {
                        return false;
                    }

                    HideOverlay();

                    // Something went wrong while communicating with the device
                    if (exception != null)
                    {
                        Coroutine.BeginExecute(new MessengerErrorRoutine(Resources.MessageUnknownResponseHeader, exception.Message).GetEnumerator());
                        _lastMessageSent = null;
                        return true;
                    }

                    // A device reply with a non-success error code only shows that code, and no
                    // handler runs.
                    TagWriterDeviceResponse deviceResponse = result as TagWriterDeviceResponse;
                    // A normal Response with a negative ErrorCode
                    if (deviceResponse != null && deviceResponse.error_code != TagWriterDeviceResponse.ErrorCode.Success)
                    {
                        Coroutine.BeginExecute(new MessengerErrorRoutine(deviceResponse.error_code.ToString()).GetEnumerator());
                    }
                    else
                    {
                        if (result != null)
                        {
                            Logger.Info("Receiving message = {0}", result.GetType());
                            IResponseMessageHandler responseMessageHandler;
                            // Both the request and the reply type must match. Example: after Read,
                            // the key AlphaScoutDeviceDataRequest finds a handler for
                            // AlphaScoutDeviceDataResponse. That reply goes to
                            // ReceiveDeviceDataResponse, and any other reply type gets the
                            // unknown-response error.
                            if (_messageDictionary.TryGetValue(_lastMessageSent, out responseMessageHandler)
                                && responseMessageHandler.ResponseMessageType == result.GetType())
                            {
                                _lastMessageSent = null;
                                responseMessageHandler.Process(result);
                                return true;
                            }
                        }

                        // A null reply with no exception is reported as a timeout. A reply that
                        // matches no handler is shown with its type and text.
                        if (result == null)
                        {
                            Coroutine.BeginExecute(new MessengerErrorRoutine(Resources.MessageTimeout).GetEnumerator());
                        }
                        else
                        {
                            Coroutine.BeginExecute(new MessengerErrorRoutine(Resources.MessageUnknownResponseHeader,
                                string.Format("{0}{1}{2}", result.GetType(), Environment.NewLine, result))
                                .GetEnumerator());
                        }

                        _lastMessageSent = null;
                    }
                    return true;
                });
            }
        }

        /// <summary>
        /// In database mode, compares the written settings with the last settings read and sends
        /// one log entry per changed field to the device node's database endpoint. It then re-reads
        /// the device data, and that reply confirms the write.
        /// </summary>
        private void ReceiveSetSettingsResponse(AlphaScoutSetSettingsResponse response)
        {
            if (_useDatabase)
            {
                // The settings model gives back the request it wrote, so these are the values just
                // written.
                AlphaScoutSetSettingsRequest settings = (AlphaScoutSetSettingsRequest)ViewModelSettings.GetData();
                DatabaseLogAddRequest logs = new DatabaseLogAddRequest();
                // The old values are booleans while the request uses enums, so each enum is turned
                // into the same boolean first. Example: an old auto_sleep of true and a new
                // AutoSleep.Minutes give true and true, and no entry is added.
                CompareData(logs, _oldData.auto_sleep, settings.auto_sleep == AlphaScoutSetSettingsRequest.AutoSleep.Minutes, "auto_sleep");
                CompareData(logs, _oldData.calc_pressure_point.ToString(), settings.calc_pressure_point.ToString(), "calc_pressure_point");
                CompareData(logs, _oldData.cylinder_type.ToString(), settings.cylinder_type.ToString(), "cylinder_type");
                CompareData(logs, _oldData.high_level, settings.high_level, "high_level");
                CompareData(logs, _oldData.medium_level, settings.medium_level, "medium_level");
                CompareData(logs, _oldData.low_level, settings.low_level, "low_level");
                CompareData(logs, _oldData.lasting_time.ToString(), settings.lasting_time.ToString(), "lasting_time");
                CompareData(logs, _oldData.pairing, settings.pairing == AlphaScoutSetSettingsRequest.Pairing.TagRequired, "pairing");
                CompareData(logs, _oldData.standard_display, settings.default_display == AlphaScoutSetSettingsRequest.DefaultDisplay.RemainingTime, "display");
                CompareData(logs, _oldData.temp_level, settings.temp_level, "temp_level");
                // The old value is always DateTime.MinValue, so the clock is logged whenever the
                // written value is not MinValue.
                CompareData(logs, DateTime.MinValue, settings.RealTimeClock, "real_time_clock");


                // Nothing is sent, and the baseline is not updated, when no field changed.
                if (logs.log.Count > 0)
                {
                    using (var bus = new ServiceBus.ServiceBus(Guid.NewGuid().ToString(), AlphaPersonalNetworkService.Instance.ServiceBusMessageQueueName))
                    {
                        // Keeps the first three parts of the device's network node name and adds
                        // the database part, which makes the endpoint address for the log message.
                        List<string> node = ServiceBusEndPointNameHelper.Split(TagWriterDevice.Device.NetworkNode).Take(3).ToList();
                        node.Add("Database]");
                        Logger.Info("Sending message = {0}", logs);
                        bus.Message.To(ServiceBusEndPointNameHelper.Concat(node)).Send(logs);
                    }
                    // Moves the baseline to the written values, so a later write only logs what
                    // changed after this one.
                    _oldData.auto_sleep = settings.auto_sleep == AlphaScoutSetSettingsRequest.AutoSleep.Minutes;
                    _oldData.calc_pressure_point = (AlphaScoutGetSettingsResponse.CalcPressurePoint)settings.calc_pressure_point;
                    _oldData.cylinder_type = (AlphaScoutGetSettingsResponse.CylinderType)settings.cylinder_type;
                    _oldData.high_level = settings.high_level;
                    _oldData.medium_level = settings.medium_level;
                    _oldData.low_level = settings.low_level;
                    _oldData.lasting_time = (AlphaScoutGetSettingsResponse.LastingTime)settings.lasting_time;
                    _oldData.pairing = settings.pairing == AlphaScoutSetSettingsRequest.Pairing.TagRequired;
                    _oldData.standard_display = settings.default_display == AlphaScoutSetSettingsRequest.DefaultDisplay.RemainingTime;
                    _oldData.temp_level = settings.temp_level;
                }
            }
            // The flag makes the device-data reply show a success message instead of reading the
            // settings again.
            _readDeviceDataAfterSetSettings = true;
            Read();
        }

        /// <summary>
        /// Adds an entry only when the values differ by Equals. Strings compare by content and
        /// boxed values by value, and the entry records both as text, the serial number and the
        /// user.
        /// </summary>
        private void CompareData(DatabaseLogAddRequest logs, object oldValue, object newValue, string name)
        {
            if (!oldValue.Equals(newValue))
            {
                logs.log.Add(new DatabaseLog()
                {
                    logtype = DatabaseLogType.ALPHASCOUT,
                    Timestamp = DateTime.Now,
                    name_of_setting = name,
                    old_value = oldValue.ToString(),
                    new_value = newValue.ToString(),
                    key1 = _serialNumber.ToString(),
                    user = _principal.AppIdentity.ToString()
                });
            }
        }

        /// <summary>
        /// Loads the settings into the form, stores them as the baseline for change logs, and turns
        /// on the data link, which enables writing.
        /// </summary>
        private void ReceiveGetSettingsResponse(AlphaScoutGetSettingsResponse response)
        {

            ViewModelSettings.SetData(response);
            if (ViewModelDeviceData is AlphaLinkDeviceDataViewModel)
            {
                AlphaLinkDeviceDataViewModel deviceData = (AlphaLinkDeviceDataViewModel)ViewModelDeviceData;
                // Both parts of the firmware check must pass. Example: release 1 build 45 enables
                // the options, but release 2 build 10 does not, because the build is below 45.
                ViewModelSettings.CanChangeDefaultDisplay = (deviceData.FirmwareRelease >= 1 && deviceData.FirmwareBuild >= 45);
                ViewModelSettings.CanChangePairingMode = (deviceData.FirmwareRelease >= 1 && deviceData.FirmwareBuild >= 45);

            }
            _oldData = response;
            _isDataLinkActive = true;
            NotifyOfPropertyChange(() => CanWrite);
            NotifyOfPropertyChange(() => IsValidData);
        }

        private void ReceiveResetResponse(AlphaScoutResetResponse response)
        {
            Coroutine.BeginExecute(new MessengerInfoRoutine(Resources.MessageAlphaScoutResetSucceeded).GetEnumerator());
        }

        private void ReceiveClearMemoryResponse(AlphaScoutClearMemoryResponse response)
        {
            Coroutine.BeginExecute(new MessengerInfoRoutine(Resources.MessageAlphaScoutClearMemorySucceeded).GetEnumerator());
        }

        /// <summary>
        /// The confirmation routine asks the user about the result. Its answer is handled in
        /// OnSelfTestRoutineCompleted.
        /// </summary>
        private void ReceiveSelfTestResponse(AlphaScoutSelfTestResponse response)
        {
            var confirm = new MessengerConfirmationRoutine(Resources.MessageAlphaScoutSelfTestSucceeded);
            confirm.Completed += OnSelfTestRoutineCompleted;
            Coroutine.BeginExecute(confirm.GetEnumerator());
        }

        private void OnSelfTestRoutineCompleted(object sender, ResultCompletionEventArgs e)
        {
            if (sender is MessengerConfirmationRoutine && ViewModelDeviceData is AlphaLinkDeviceDataViewModel)
            {
                MessengerConfirmationRoutine routine = (MessengerConfirmationRoutine)sender;
                AlphaLinkDeviceDataViewModel alphaDeviceData = (AlphaLinkDeviceDataViewModel)ViewModelDeviceData;
                // Yes counts as a passed test. Any other answer is saved as a failed test.
                bool testSuccessfull = routine.Result == System.Windows.MessageBoxResult.Yes;
                using (var repository = new DatabaseRepository<AlphaScoutSelfTestHistory>(true, true, true))
                {
                    var record = new AlphaScoutSelfTestHistory();
                    record.PerformedAt = DateTime.Now;
                    // Without a serial id the record stores a fixed text instead.
                    record.ScoutSerialNumber = alphaDeviceData.SerialID.HasValue ? alphaDeviceData.SerialID.ToString() : "No SerialID available";
                    record.TestSuccessful = testSuccessfull;
                    repository.Insert(record);
                    repository.SaveChanges();

                    // Updates the last-test display with the values just saved.
                    alphaDeviceData.LastTest.PerformedAt = record.PerformedAt;
                    alphaDeviceData.LastTest.TestSuccessful = testSuccessfull;
                }
            }
        }

        /// <summary>
        /// Parses the downloaded log on the UI thread, saves records not already stored, and on new
        /// records opens the log screen with this connection. Any exception shows an error message.
        /// </summary>
        private void ReceiveReadLogResponse(AlphaScoutReadLogResponse response)
        {
            Elronex.Library.Extensions.Invoke.Async(() => Execute.OnUIThread(() =>
            {
                try
                {
                    // Firehawk devices use the M7 log format, and all other devices use the
                    // alphaScout format.
                    AlphaLinkLog log = new AlphaLinkLog(AlphaTagWriterDevice.IsFirehawkDevice(_tagWriterDevice.Device.Description) ? DatalogType.M7 : DatalogType.alphaScout);
                    // A header with the current time and the serial id is added to the raw data
                    // before parsing. If parsing fails, nothing else happens.
                    if (log.ReadLog(CompressingDataLog.AddLogHeader(response.data, DateTime.Now, response.serial_id.ToString()), null))
                    {
                        List<Guid> newIds = new List<Guid>();

                        foreach (DatalogViewModel item in log.Data)
                        {
                            DatalogRecord record = DatalogFilteredViewModel.ConvertLogToDatalogRecord(item);
                            // A record counts as a duplicate when the type, serial number, start
                            // and end all match. Only new records are inserted, each with its own
                            // repository and save.
                            if (!RepositoryDatalogRecord.DoesDatalogExists(record.LogType, record.SerialNumber, record.StartOfRecord, record.EndOfRecord))
                            {
                                using (DatabaseRepository<DatalogRecord> repo = new DatabaseRepository<DatalogRecord>(true, true, true))
                                {
                                    repo.Insert(record);
                                    repo.SaveChanges();
                                    newIds.Add(record.ID);
                                }
                            }
                        }

                        if (newIds.Count > 0)
                        {
                            // The log screen gets the connection. Its callback disposes that
                            // device and opens a new AlphaLink screen with the same locator
                            // factory.
                            AlphaLinkLogViewModel alphaLinkLog = new AlphaLinkLogViewModel(_messenger, newIds, _principal, (msg, device) => {
                                device.Dispose();
                                msg.Publish(new ShellSetActiveItem(new AlphaLinkViewModelFactory().GetViewModel(_deviceLocatorFactory))); }, new IncidentReportFactory())
                            {
                                TagWriterDevice = TagWriterDevice
                            };
                            // The field is cleared directly, not through the property. This avoids
                            // disposing the connection the log view now owns; only this screen's
                            // event handlers are removed from it.
                            if (_tagWriterDevice != null)
                            {
                                _tagWriterDevice.Disconnected -= OnDisconnected;
                                _tagWriterDevice.DeviceError -= OnDeviceError;
                            }
                            _tagWriterDevice = null;
                            _messenger.Publish(new ShellSetActiveItem(alphaLinkLog));
                        }
                        else
                        {
                            // A download where every record was already stored only shows a
                            // notice.
                            Coroutine.BeginExecute(new MessengerInfoRoutine(Properties.Resources.LogDownloadNoNewLogs).GetEnumerator());
                        }
                    }
                }
                catch (Exception ex)
                {
                    Coroutine.BeginExecute(new MessengerErrorRoutine(
                        Resources.AlphaScoutLogErrorWritingLog, ex.Message).GetEnumerator());
                }
            }));
        }

        /// <summary>
        /// Stores the serial id for change logs and shows the device data. On a normal read the
        /// settings model is asked to read next. After a settings write, a success message is shown
        /// instead.
        /// </summary>
        private void ReceiveDeviceDataResponse(AlphaScoutDeviceDataResponse response)
        {
            _serialNumber = response.serial_id;

            ViewModelDeviceData.SetData(response);

            ViewModelSettings.DeviceData = response;
            if (!_readDeviceDataAfterSetSettings)
            {
                ViewModelSettings.Read();
            }
            else
            {
                Coroutine.BeginExecute(new MessengerInfoRoutine(Elronex.AlphaControl.Properties.Resources.MessageAlphaScoutSetSettingsSucceeded).GetEnumerator());
                _readDeviceDataAfterSetSettings = false;
            }
        }
    }
}
