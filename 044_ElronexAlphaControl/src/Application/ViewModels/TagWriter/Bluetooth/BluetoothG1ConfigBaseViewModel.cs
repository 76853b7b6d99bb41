/*
 * Base screen for pages that read and write a G1 device's configuration over Bluetooth. Device
 * discovery, the device list and the Bluetooth module come from a helper built with this screen as
 * its owner. Display and editing are left to the config view model passed in. Read and Write copy
 * the selected device into a G1BluetoothDevice and go through lock-guarded methods that set a busy
 * flag and show the shell overlay before sending. The response callback clears the flag, hides the
 * overlay, and then either shows the result or an error dialog. Activation creates the module
 * manager and starts discovery; deactivation stops discovery and releases both.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Windows;
using Caliburn.Micro;

using Elronex.AlphaControl.Application.Coroutines;
using Elronex.AlphaControl.Application.ViewModels.TagWriter.G1Tag;

using Elronex.AlphaControl.Domain;
using Elronex.AlphaControl.Domain.AlphaService;
using Elronex.AlphaControl.Domain.AlphaService.RemoteDeviceServices;
using Elronex.AlphaControl.Domain.Models;
using Elronex.AlphaControl.Domain.Scba;

using Elronex.AlphaControl.Infrastructure.AlphaService;

using Elronex.AlphaControl.Properties;
using Elronex.AlphaControl.Readers.Services;

using Elronex.AlphaService.Database;
using Elronex.AlphaService.G1.Bt;
using Elronex.AlphaService.Messages;

using Elronex.Device.G1.Bt.Messages;
using Elronex.Device.G1.TagWriter.Messages;

using Elronex.Library;
using Elronex.Library.Extensions;

using NLog;

using Elronex.AlphaControl.Application.Messages;
using OperationStatus = Elronex.AlphaControl.Domain.AlphaService.RemoteDeviceServices.OperationStatus;

namespace Elronex.AlphaControl.Application.ViewModels.TagWriter.Bluetooth
{
    /// <summary>
    /// Abstract so that each page supplies its own config view model through the base constructor;
    /// subclasses add finalizers that call Dispose(false, ref _disposed).
    /// </summary>
    public abstract class BluetoothG1ConfigBaseViewModel : Screen, IDisposable, IBluetoothOwner
    {
        #region Fields

        /// <summary>
        /// Created for the concrete runtime type, so traces name the subclass. It is protected so
        /// that subclass finalizers can log.
        /// </summary>
        protected readonly Logger Logger;

        /// <summary>
        /// Set to null by Dispose. The overlay and navigation code checks for null before
        /// publishing.
        /// </summary>
        private IEventAggregator _messenger;

        protected bool _disposed;

        /// <summary>
        /// Keeps ShowOverlay and HideOverlay paired, so one read or write publishes at most one
        /// show message and one hide message.
        /// </summary>
        private bool _isOverlayVisible;

        /// <summary>
        /// Created on activation only if it is not already present, and passed to SafeDispose on
        /// deactivation.
        /// </summary>
        private G1BluetoothModuleManager _configManager;

        private readonly IBluetoothHelper _bluetoothHelper;

        /// <summary>
        /// Busy flag, read and written under _lockObj. It is set just before a request is sent and
        /// cleared first thing in the response callback. While it is true, further Read or Write
        /// calls return without sending.
        /// </summary>
        private bool _bluetoothWorking;

        private readonly Object _lockObj = new Object();

        private readonly IServiceLocator _serviceLocator;

        #endregion

        protected BluetoothG1ConfigBaseViewModel(IServiceLocator serviceLocator, IG1ConfigBaseViewModel configViewModel,
            IBluetoothHelperFactory bluetoothHelperFactory ) 
        {
            // Hands the assembly that holds the G1 Bluetooth request types to the shared
            // serializer before any request from this screen can be sent.
            Serializer.Instance.AppendProtoBufsFromAssembly(Assembly.GetAssembly(typeof(G1BluetoothFindDevicesRequest)));

            Logger = NLogManager.GetLogger(GetType());
            Logger.Trace("Creating ViewModel \"{0}\"", GetType().FullName);

            _serviceLocator = serviceLocator;
            _messenger = _serviceLocator.Resolve<IEventAggregator>();
            // Subscribing makes the aggregator reference this screen; Dispose undoes it.
            _messenger.Subscribe(this);

            ConfigViewModel = configViewModel;
            // Ties the child's activation to this screen's, so the config view is active whenever
            // this page is.
            ConfigViewModel.ActivateWith(this);
            // CanNavigateHome is the negation of the child's CanGoBack, so each change to
            // CanGoBack is re-raised as a change to CanNavigateHome.
            ConfigViewModel.PropertyChanged += (sender, args) =>
                                               {
                                                   if(args.PropertyName.Equals("CanGoBack"))
                                                       NotifyOfPropertyChange(() => CanNavigateHome);
                                               };
            // Passing this as owner lets the helper raise property changes here through the
            // explicit IBluetoothOwner method at the end of the class.
            _bluetoothHelper = bluetoothHelperFactory.GetBluetoothHelper(this, Logger, _messenger);
        }

        public void Dispose()
        {
            Logger.Trace("Disposing ViewModel \"{0}\"", GetType().FullName);
            Dispose(true, ref _disposed);
        }

        #region Properties

        public IG1ConfigBaseViewModel ConfigViewModel { get; set; }

        #endregion

        #region Methods

        /// <summary>
        /// Hides a visible overlay so the shell is not left covered. It unsubscribes only once,
        /// because a second call finds _messenger null. It passes true to the helper, whereas
        /// OnDeactivate passes false.
        /// </summary>
        public virtual void Dispose(bool disposing, ref bool disposed)
        {
            if (_isOverlayVisible) HideOverlay();

            if (_messenger != null)
            {
                _messenger.Unsubscribe(this);
                _messenger = null;
            }
            _bluetoothHelper.DisposeIncludingDeviceLocator(true);
        }

        /// <summary>
        /// When there is no Bluetooth module the message is dropped without any dialog.
        /// </summary>
        protected void ShowErrorMessage(string message)
        {
            if (_bluetoothHelper.BluetoothModule != null)
                _serviceLocator.Resolve<ICoRoutineFactory>().ErrorDialog(message).Execute();
        }

        /// <summary>
        /// After the dialog, a new device search is started under the "config" key. This also
        /// happens when no module exists and no dialog is shown.
        /// </summary>
        protected void ShowErrorMessage(string header, string message)
        {
            if (_bluetoothHelper.BluetoothModule != null)
                _serviceLocator.Resolve<ICoRoutineFactory>().ErrorDialog(header, message).Execute();
            _bluetoothHelper.FindBluetoothDevices("config");
        }

        protected void ShowOverlay()
        {
            // Repeated calls publish only one show message until HideOverlay runs.
            if (_isOverlayVisible)
                return;

            _messenger.Publish(new ShellOverlayShowMessage(ShellOverlay.Content));
            _isOverlayVisible = true;
        }

        protected void HideOverlay()
        {
            if (!_isOverlayVisible)
                return;

            // The flag is cleared even after Dispose has nulled the messenger, so a later
            // ShowOverlay works again.
            _isOverlayVisible = false;
            if (_messenger != null)
                _messenger.Publish(new ShellOverlayHideMessage(ShellOverlay.Content));
        }

        protected void UpdateCanWrite()
        {
            // A connected module stands for a G1 tag on the writer, the state the config and name pages write in.
            ConfigViewModel.OnTagWriterStateChanged(CanRead ? G1TagWriterStateChanged.DeviceState.TransponderFoundG1
                                                            : G1TagWriterStateChanged.DeviceState.Disconnected);
        }

        /// <summary>
        /// Gets the device with IsSelected set to true.
        /// </summary>
        public BluetoothDeviceModel SelectedDevice
        {
            // Select clears every other device first, so at most one device is normally selected;
            // this returns null when none is.
            get { return Devices.OfType<BluetoothDeviceModel>().FirstOrDefault(d => d.IsSelected); } set { }
        }
        public BluetoothModuleModel ConnectedModule
        {
            get { return _bluetoothHelper.ConnectedModule; }
        }

        public bool HasDevices
        {
            get { return _bluetoothHelper.HasDevices; }
        }

        public bool CanNavigateHome
        {
            // True while the config view cannot step back within its own pages.
            get { return !ConfigViewModel.CanGoBack; }
        }

        public bool CanRead
        {
            get
            {
                // Both a selected device and a connected module are needed, so selecting a device
                // alone does not enable reading.
                return (SelectedDevice != null && ConnectedModule != null);
            }
        }

        public IObservableCollection<BlockableDeviceModel> Devices
        {
            get { return _bluetoothHelper.Devices; }
        }

        public IEnumerable<IResult> SelectOtherDevice()
        {
            return _bluetoothHelper.SelectOtherDevice();
        }

        public void StartLookingForADevice()
        {
            _bluetoothHelper.StartLookingForADevice();
        }

        public void StopLookingForADevice()
        {
            _bluetoothHelper.StopLookingForADevice();
        }

        #endregion

        public void SelectionChanged()
        {
        }

        /// <summary>
        /// Refreshes the bound flags once a search ends and passes the resulting writer state to
        /// the config view through UpdateCanWrite.
        /// </summary>
        public void SearchCompleted()
        {
            NotifyOfPropertyChange(() => CanRead);
            NotifyOfPropertyChange(() => CanNavigateHome);
            NotifyOfPropertyChange(() => ConnectedModule);

            UpdateCanWrite();
        }

        #region G1 Bluetooth Commands

        protected override void OnActivate()
        {
            base.OnActivate();

            // The existing manager is reused across activations until OnDeactivate releases it.
            _configManager = _configManager ??
                             new G1BluetoothModuleManager(ServiceLocator.Instance.Resolve<IG1ServiceBusFactory>());

            StartLookingForADevice();
        }

        protected override void OnDeactivate(bool close)
        {
            base.OnDeactivate(close);

            StopLookingForADevice();

            // Passes false, whereas Dispose passes true for the same helper call.
            _bluetoothHelper.DisposeIncludingDeviceLocator(false);

            TypeExtensions.SafeDispose(ref _configManager);
        }

        public void Read()
        {
            // AddressAsLong is cast to ulong for the message field.
            var deviceModel = new G1BluetoothDevice()
                              {
                                  address = SelectedDevice.Address,
                                  addressAsLong = (ulong) SelectedDevice.AddressAsLong,
                                  name = SelectedDevice.Name
                              };

            ReadConfigAsync(deviceModel);
        }

        public void Write()
        {
            // Returns without building a request when the config view reports nothing writable.
            if (!ConfigViewModel.CanWrite) return;

            var deviceModel = new G1BluetoothDevice
            {
                address = SelectedDevice.Address,
                addressAsLong = (ulong)SelectedDevice.AddressAsLong,
                name = SelectedDevice.Name
            };

            WriteConfigAsync(ConfigViewModel.TagForWriting, deviceModel);
        }

        public void FindBluetoothDevices()
        {
            _bluetoothHelper.FindBluetoothDevices("config");
        }

        public void Select(BlockableDeviceModel param)
        {
            // Blocked devices cannot be selected.
            if (param == null || param.IsBlocked) return;

            //Unselect all other devices.
            Devices.ForEach(item => item.IsSelected = false);

            // If param is one of Devices, it was cleared on the line above, so the toggle always
            // leaves it selected. Clicking an already selected device therefore keeps it selected.
            param.IsSelected = !param.IsSelected;

            NotifyOfPropertyChange(() => CanRead);
            NotifyOfPropertyChange(() => CanNavigateHome);
            NotifyOfPropertyChange(() => ConnectedModule);
            UpdateCanWrite();
        }

        public void NavigateBack()
        {
            // Back() returns false when the config view has no page of its own to return to; only
            // then does the whole screen navigate back.
            if (!ConfigViewModel.Back() && _messenger != null)
                _messenger.Publish(new GoBackMessage());
        }

        private void ReadConfigAsync(G1BluetoothDevice device)
        {
            // The lock makes the busy check and the set a single step, so two quick clicks cannot
            // send two requests.
            lock (_lockObj)
            {
                // Runs before the guards, so the config view receives the current writer state
                // even when nothing is sent.
                UpdateCanWrite();

                if ((_bluetoothHelper.BluetoothModule == null) ||
                    (device == null) || (_bluetoothWorking))
                    return;

                ShowOverlay();
                _bluetoothWorking = true;

                SendReadRequest(device);
            }

            
        }

        private void SendReadRequest(G1BluetoothDevice device) 
        {
            // Each outcome clears the busy flag and hides the overlay before any dialog is shown.
            // The checks run in this order: an exception, then a null or timed-out result, then
            // Passed, CouldNotConnect, and any other status.
            _bluetoothHelper.BluetoothModule.Send<G1BluetoothConfigResponse>(new G1BluetoothConfigRequest { device = device },
                (result, exception) =>
                {
                    lock(_lockObj)
                    {
                        _bluetoothWorking = false;
                    }
                    HideOverlay();

                    if (exception != null)
                    {
                        ShowErrorMessage(Resources.MessageUnknownResponseHeader, exception.Message);
                        return;
                    }

                    if ((result == null) || (result.status.AsOperationStatus() == OperationStatus.TimedOut))
                    {
                        ShowErrorMessage(Resources.MessageTimeout);
                        return;
                    }

                    if (result.status.AsOperationStatus().Equals(OperationStatus.Passed))
                    {
                        // The configuration read over Bluetooth is wrapped as a single Config
                        // record in a SystemConfiguration tag, so the same tag view model can display it.
                        var tagContents = new G1TagContents {tagType = G1TagContents.TagType.SystemConfiguration};
                        tagContents.records.Add(new G1TagRecord
                        {
                            messageType = G1TagRecord.MessageType.CONFIGURATION_MSG,
                            serializedMessage = result.serializedProto
                        });

                        // A tag the config view cannot display leads to an error dialog instead of
                        // DisplayTag.
                        if (ConfigViewModel.CanDisplayTag(tagContents, true))
                        {
                            ConfigViewModel.DisplayTag(tagContents);
                            UpdateCanWrite();
                        }
                        else
                        {
                            ShowErrorMessage(Resources.G1UnknownTagMessage);
                        }
                    }
                    else if (result.status.AsOperationStatus().Equals(OperationStatus.CouldNotConnect))
                    {
                        ShowErrorMessage(Resources.ConnectToDeviceFailedHeader,
                            Resources.G1BluetoothFailedToConnectBody);
                    }
                    else
                    {
                        // For any other status, the status name is used as the dialog header and
                        // the device's errorMessage as its body.
                        ShowErrorMessage(result.status.ToString(), result.errorMessage);
                    }
                });
        }

        private void WriteConfigAsync(G1TagContents configToWrite, G1BluetoothDevice device)
        {
            lock (_lockObj)
            {
                if ((_bluetoothHelper.BluetoothModule == null) ||
                    (device == null) ||
                    (_bluetoothWorking))
                    return;

                // Only SystemConfiguration tags are sent. The last Config record is the one written, and
                // nothing is sent if there is none.
                if (configToWrite.tagType != G1TagContents.TagType.SystemConfiguration) return;

                // For example, records [Config A, other, Config B] send B's bytes; records with no
                // Config entry give null.
                var serializedMessage = configToWrite.records.Where(record => record.messageType == G1TagRecord.MessageType.CONFIGURATION_MSG).Select(record => record.serializedMessage).LastOrDefault();
                if (serializedMessage == null) return;

                ShowOverlay();
                _bluetoothWorking = true;

                SendWriteRequest(device, serializedMessage);
            }
        }

        private void SendWriteRequest(G1BluetoothDevice device, byte[] serialziedMessage) 
        {
            // Handles outcomes the same way as the read callback, except that success opens an
            // information dialog instead of displaying a tag.
            _bluetoothHelper.BluetoothModule.Send<G1BluetoothWriteConfigResponse>(
                new G1BluetoothWriteConfigRequest {device = device, serializedProto = serialziedMessage},
                (result, exception) =>
                {
                    lock(_lockObj)
                    {
                        _bluetoothWorking = false;
                    }
                    HideOverlay();

                    if (exception != null)
                    {
                        ShowErrorMessage(Resources.MessageUnknownResponseHeader, exception.Message);
                        return;
                    }

                    if ((result == null) || (result.status.AsOperationStatus() == OperationStatus.TimedOut))
                    {
                        ShowErrorMessage(Resources.MessageTimeout);
                        return;
                    }

                    if (result.status.AsOperationStatus().Equals(OperationStatus.Passed))
                    {
                        _serviceLocator.Resolve<ICoRoutineFactory>().InfoDialog(Resources.G1ConfigurationWrittenSuccessfullyMessage).Execute();
                    }
                    else if (result.status.AsOperationStatus().Equals(OperationStatus.CouldNotConnect))
                    {
                        ShowErrorMessage(Resources.ConnectToDeviceFailedHeader,
                            Resources.G1BluetoothFailedToConnectBody);
                    }
                    else
                    {
                        ShowErrorMessage(result.status.ToString(), result.errorMessage);
                    }
                });
        }
        #endregion

        /// <summary>
        /// Explicit implementation that lets the helper raise property changes through this
        /// screen's own NotifyOfPropertyChange.
        /// </summary>
        void IBluetoothOwner.NotifyOfPropertyChange<TProperty>(Expression<Func<TProperty>> property)
        {
            NotifyOfPropertyChange<TProperty>(property);
        }
    }
}
