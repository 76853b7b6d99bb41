/*
 * Lets the user pick one blockable device from those a locator discovers while the dialog is
 * active. The constructor wires three locator callbacks: one turns found devices into typed models
 * in Devices, one removes lost ones, and one copies fresh state into existing models. Each
 * callback then rebuilds FilteredDevices, the list the view shows, which hides devices blocked by
 * another computer unless CanShowBlockedDevices is on. Activation starts the locator, deactivation
 * stops and disposes it, and Select or Cancel report the outcome through the caller's callback.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Caliburn.Micro;
using Elronex.AlphaControl.Domain.Models;
using Elronex.AlphaControl.Infrastructure.AlphaService;
using Elronex.AlphaControl.Infrastructure.AlphaService.TagWriter;
using Elronex.Library;

namespace Elronex.AlphaControl.Application.ViewModels.Dialogs
{
    public class SelectBlockableDeviceViewModel : ViewModelBase, IModelDialogViewModel
    {
        public enum BlockableDeviceType { TagWriter, G1TagWriter, Bluetooth, SlsTagWriter, AssetTagWriter, M1TagWriter }

        /// <summary>
        /// Supplies device discovery; this view model sets its callbacks, starts it on activation
        /// and disposes it on deactivation.
        /// </summary>
        private readonly IBlockableDeviceLocator _locator;
        /// <summary>
        /// Receives the chosen model, or null when the dialog is cancelled or the already assigned
        /// device is picked again.
        /// </summary>
        private readonly Action<BlockableDeviceModel> _selectedAction;
        /// <summary>
        /// The device already assigned before the dialog opened; Select compares against it by id.
        /// </summary>
        private readonly BlockableDeviceModel _currentModel;
        private readonly BlockableDeviceType _deviceType;
        private bool _canShowBlockedDevices;

        public SelectBlockableDeviceViewModel(IBlockableDeviceLocator locator, BlockableDeviceModel current, Action<BlockableDeviceModel> selectedAction, BlockableDeviceType deviceType)
        {
            _locator = locator;
            _selectedAction = selectedAction;
            _currentModel = current;
            _deviceType = deviceType;
            Devices = new BindableCollection<BlockableDeviceModel>();
            FilteredDevices = new BindableCollection<BlockableDeviceModel>();

            // Found devices are appended to Devices as typed models and the visible list is then
            // rebuilt; a null batch is ignored.
            _locator.DevicesFound = (devices) =>
                                    {
                                        if (devices == null)
                                            return;
                                        // Each device maps to the model for the first interface it
                                        // implements, in the order written, so a device
                                        // implementing several maps to the earliest match; devices
                                        // matching none become null and are dropped by the Where.
                                        Devices.AddRange(devices.Select<IBlockableDevice, BlockableDeviceModel>(device =>
                                        {
                                            var alphaTagWriterDevice = device as IAlphaTagWriterDevice;
                                            if (alphaTagWriterDevice != null)
                                                return new AlphaTagWriterDeviceModel(alphaTagWriterDevice);
                                            var m1TagWriterDevice = device as IM1TagWriterDevice;
                                            if (m1TagWriterDevice != null)
                                                return new M1TagWriterDeviceModel(m1TagWriterDevice);
                                            var slsTagWriterDevice = device as ISlsTagWriterDevice;
                                            if (slsTagWriterDevice != null)
                                                return new SlsTagWriterDeviceModel(slsTagWriterDevice);
                                            var assetTagWriterDevice = device as IG1TagWriterDevice;
                                            if (assetTagWriterDevice != null)
                                                return new G1TagWriterDeviceModel(assetTagWriterDevice);
                                            var bluetoothModule = device as IScbaBluetoothModule;
                                            if (bluetoothModule != null)
                                                return new BluetoothModuleModel(bluetoothModule);
                                            var bluetoothDevice = device as IScbaBluetoothDevice;
                                            if (bluetoothDevice != null)
                                                return new BluetoothDeviceModel(bluetoothDevice);

                                            return null;
                                        }).Where(item => item != null));
                                        UpdateFilteredDevices();
                                    };
            _locator.DevicesLost = (devices) =>
                                   {
                                       if (devices == null)
                                           return;

                                       // For each model type, removes every model whose key
                                       // matches a lost device of the corresponding interface: tag
                                       // writers match on SerialId, while G1 and Bluetooth models
                                       // match on Id. Each query is materialised with ToList
                                       // before RemoveRange, so Devices is not changed while it is
                                       // being enumerated.
                                       Devices.RemoveRange(Devices.OfType<AlphaTagWriterDeviceModel>().Where(device => devices.OfType<IAlphaTagWriterDevice>().Any(removedDevice => removedDevice.SerialId == device.SerialId)).ToList());
                                       Devices.RemoveRange(Devices.OfType<M1TagWriterDeviceModel>().Where(device => devices.OfType<IM1TagWriterDevice>().Any(removedDevice => removedDevice.SerialId.Equals(device.SerialId))).ToList());
                                       Devices.RemoveRange(Devices.OfType<SlsTagWriterDeviceModel>().Where(device => devices.OfType<ISlsTagWriterDevice>().Any(removedDevice => removedDevice.SerialId.Equals(device.SerialId))).ToList());
                                       Devices.RemoveRange(Devices.OfType<G1TagWriterDeviceModel>().Where(device => devices.OfType<IG1TagWriterDevice>().Any(removedDevice => removedDevice.Id == device.Id)).ToList());
                                       Devices.RemoveRange(Devices.OfType<BluetoothModuleModel>().Where(device => devices.OfType<IBluetoothDevice>().Any(removedDevice => removedDevice.Id == device.Id)).ToList());
                                       Devices.RemoveRange(Devices.OfType<BluetoothDeviceModel>().Where(device => devices.OfType<IBluetoothDevice>().Any(removedDevice => removedDevice.Id == device.Id)).ToList());
                                       UpdateFilteredDevices();
                                   };

            // For each changed device, looks for an existing model type by type in the same order
            // as in DevicesFound, trying the next type only while nothing was found, and copies
            // the device's state into the first model found; changed devices with no model in
            // Devices are not added.
            _locator.DevicesChange = (devices) =>
                                     {
                                         if (devices == null)
                                             return;
                                         devices.ToList().ForEach(device =>
                                                                  {
                                                                      BlockableDeviceModel updatableDevice = null;
                                                                      var alphaTagWriterDevice = device as IAlphaTagWriterDevice;
                                                                      if (alphaTagWriterDevice != null)
                                                                          updatableDevice = Devices.OfType<AlphaTagWriterDeviceModel>().FirstOrDefault(item => item.SerialId == alphaTagWriterDevice.SerialId);
                                                                      if (updatableDevice == null)
                                                                      {
                                                                          var slsDevice = device as IM1TagWriterDevice;
                                                                          if (slsDevice != null)
                                                                              updatableDevice = Devices.OfType<M1TagWriterDeviceModel>().FirstOrDefault(item => item.SerialId.Equals(slsDevice.SerialId));
                                                                      }
                                                                      if (updatableDevice == null)
                                                                      {
                                                                          var slsDevice = device as ISlsTagWriterDevice;
                                                                          if (slsDevice != null)
                                                                              updatableDevice = Devices.OfType<SlsTagWriterDeviceModel>().FirstOrDefault(item => item.SerialId.Equals(slsDevice.SerialId));
                                                                      }
                                                                      if (updatableDevice == null)
                                                                      {
                                                                          var g1Device = device as IG1TagWriterDevice;
                                                                          if (g1Device != null)
                                                                              updatableDevice = Devices.OfType<G1TagWriterDeviceModel>().FirstOrDefault(item => item.Id == g1Device.Id);
                                                                      }
                                                                      if (updatableDevice == null)
                                                                      {
                                                                          var bluetoothModule = device as IScbaBluetoothModule;
                                                                          if (bluetoothModule != null)
                                                                              updatableDevice = Devices.OfType<BluetoothModuleModel>().FirstOrDefault(item => item.Id == bluetoothModule.Id);
                                                                      }
                                                                      if (updatableDevice == null)
                                                                      {
                                                                          var bluetoothDevice = device as IScbaBluetoothDevice;
                                                                          if (bluetoothDevice != null)
                                                                              updatableDevice = Devices.OfType<BluetoothDeviceModel>().FirstOrDefault(item => item.Id == bluetoothDevice.Id);
                                                                      }
                                                                      if (updatableDevice != null)
                                                                          updatableDevice.Copy(device);
                                                                  });
                                         UpdateFilteredDevices();
                                     };
        }

        /// <summary>
        /// Every model the locator currently reports, in discovery order, blocked or not.
        /// </summary>
        public IObservableCollection<BlockableDeviceModel> Devices { get; private set; }
        /// <summary>
        /// The subset the view shows, kept in the same relative order as Devices.
        /// </summary>
        public IObservableCollection<BlockableDeviceModel> FilteredDevices { get; private set; }

        /// <summary>
        /// Set only by UpdateFilteredDevices, so it stays false until the first locator callback or
        /// a change to CanShowBlockedDevices.
        /// </summary>
        public bool HasDevices { get; private set; }

        /// <summary>
        /// Exposes the type passed in; nothing in this class filters devices by it.
        /// </summary>
        public BlockableDeviceType DeviceType { get { return _deviceType; } }

        public BlockableDeviceModel SelectedDevice { get; set; }

        /// <summary>
        /// Discovery runs only while the dialog is active; results arrive through the callbacks
        /// wired in the constructor.
        /// </summary>
        protected override void OnActivate()
        {
            base.OnActivate();
            _locator.Start();
        }

        /// <summary>
        /// Stops and disposes the locator on every deactivation, whether or not close is true.
        /// </summary>
        protected override void OnDeactivate(bool close)
        {
            base.OnDeactivate(close);
            _locator.Stop();
            _locator.Dispose();
        }

        /// <summary>
        /// Picking the device that was already assigned (IdEquals against the current model)
        /// reports null, the same as Cancel. A null pick or a blocked device reports nothing, and
        /// any other device is passed to the callback.
        /// </summary>
        public void Select(BlockableDeviceModel param)
        {
            SelectedDevice = param;
            if (SelectedDevice != null && SelectedDevice.IdEquals(_currentModel))
            {
                if (_selectedAction != null)
                    _selectedAction(null);
                return;
            }
            if (SelectedDevice == null || SelectedDevice.IsBlocked)
                return;
            if (_selectedAction != null)
                _selectedAction(SelectedDevice);
        }

        /// <summary>
        /// Setting this rebuilds FilteredDevices at once, so blocked devices appear or disappear
        /// immediately.
        /// </summary>
        public bool CanShowBlockedDevices
        {
            get { return _canShowBlockedDevices; }
            set
            {
                _canShowBlockedDevices = value;
                NotifyOfPropertyChange(() => CanShowBlockedDevices);
                UpdateFilteredDevices();
            }
        }

        /// <summary>
        /// Reports null to the callback without clearing SelectedDevice.
        /// </summary>
        public void Cancel()
        {
            if (_selectedAction != null)
                _selectedAction(null);
        }

        /// <summary>
        /// Hides a device only when blocked devices are not shown, the device is blocked, BlockedBy
        /// has at least two dot-separated parts, and the second part does not start with this
        /// computer's unique id. A blocked device with no BlockedBy, or with a single-part value,
        /// stays visible.
        /// </summary>
        private bool MustHideIt(BlockableDeviceModel device)
        {
            if (_canShowBlockedDevices)
                return false;
            if (!device.IsBlocked)
                return false;
            if (device.BlockedBy == null)
                return false;
            var blockedParts = device.BlockedBy.Split('.');
            if (blockedParts.Length < 2)
                return false;
            // For example, with a computer id text of K, BlockedBy "x.K7" stays visible while
            // "x.Q" is hidden; only the second part counts, so "x.Q.K" is hidden too.
            var computerKey = Computer.UniqueIdOfComputer().ToString();
            return !blockedParts[1].StartsWith(computerKey);
        }

        /// <summary>
        /// Rebuilds FilteredDevices in place, so bound views see individual removes and inserts. It
        /// first drops entries with no id match left in Devices, then drops hidden ones. It then
        /// inserts each visible device of Devices that is not yet present at its Devices index when
        /// that index is within the list, and otherwise appends it. For example, with Devices [A,
        /// B, C] and FilteredDevices [A, C], B is inserted at index 1, giving [A, B, C].
        /// </summary>
        private void UpdateFilteredDevices()
        {
            //Remove devices from the filetered devices, that's not available anymore in the device list
            foreach (var filteredDevice in FilteredDevices.Where(filteredDevice => Devices.All(device => !device.IdEquals(filteredDevice))).ToList())
                FilteredDevices.Remove(filteredDevice);

            // Drops entries that MustHideIt now rejects, such as after CanShowBlockedDevices is
            // turned off or an update marks a shown device blocked.
            if (!_canShowBlockedDevices)
                foreach (var device in FilteredDevices.Where(device => MustHideIt(device)).ToList())
                    FilteredDevices.Remove(device);

            //Add devices that do not appear in the filtered devices.
            for (var i = 0; i < Devices.Count; i++)
                if (!FilteredDevices.Contains(Devices[i]) && !MustHideIt(Devices[i]))
                    if (i < FilteredDevices.Count)
                        FilteredDevices.Insert(i, Devices[i]);
                    else
                        FilteredDevices.Add(Devices[i]);
            // Computed after filtering, so it reflects what the view shows rather than what the
            // locator found.
            HasDevices = FilteredDevices.Any();
            NotifyOfPropertyChange(() => HasDevices);
        }
    }
}
