using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Windows.Controls;
using Elronex.AlphaControl.Application.ViewModels.FirmwareUpdates.M1;
using Elronex.AlphaControl.Application.ViewModels.TagWriter.M1.FirmwareSwitch;
using Elronex.AlphaControl.Domain.AlphaService.RemoteDeviceServices;
using Elronex.AlphaControl.Domain.Models;
using Elronex.Device.M1.Bt;
using Elronex.Device.M1.Bt.Messages;
using Elronex.Library;
using ELRONEX.Scba.M1;

namespace Elronex.AlphaControl.Application.ViewModels.TagWriter.M1
{
    /// <summary>
    /// Screen of the M1 firmware switch (TDMA/CSMA radio protocol): the wizard selects a device, whose region
    /// code the filtering search reads, a firmware version and applies it; the LRR update dialog checks the
    /// service mode and writes the new region through this screen.
    /// </summary>
    public class M1FirmwareSwitchViewModel : BluetoothM1WizardViewModelBase<IM1FirmwareSwitchMainViewModel>, IFirmwareSwitchOwner, IFilteringSearchConsumer
    {
        private readonly FilteringSearcher _filteringSearcher;
        private TextBlock _description;

        [ImportingConstructor]
        public M1FirmwareSwitchViewModel(IServiceLocator serviceLocator, IBluetoothHelperFactory bluetoothHelperFactory)
            : base(serviceLocator, bluetoothHelperFactory)
        {
            BluetoothDevices = new Dictionary<IBluetoothDeviceModel, ExtendedDeviceInfo>();
            _filteringSearcher = new FilteringSearcher(BluetoothHelper, serviceLocator, Logger, this);
        }

        public IM1FirmwareSwitchMainViewModel FirmwareSwitchViewModel => WizardViewModel;

        public Dictionary<IBluetoothDeviceModel, ExtendedDeviceInfo> BluetoothDevices { get; }

        public UpdateDirections UpdateDirection { get; set; }

        public FirmwarePackageModel SelectedUpdate { get; set; }

        public ExtendedDeviceInfo.RegionCodeEnum CurrentRegionCode
        {
            get
            {
                var selected = SelectedDevice;
                var entry = BluetoothDevices.FirstOrDefault(d => selected != null && d.Key.AddressAsLong == selected.AddressAsLong);
                return entry.Value != null ? entry.Value.regionCode : default(ExtendedDeviceInfo.RegionCodeEnum);
            }
        }

        /// <summary>
        /// The switch leads from TDMA (Eu) to CSMA (Na) and back; other regions keep theirs.
        /// </summary>
        public ExtendedDeviceInfo.RegionCodeEnum NewRegionCode
        {
            get
            {
                switch (CurrentRegionCode)
                {
                    case ExtendedDeviceInfo.RegionCodeEnum.REGION_EU_CSMA:
                        return ExtendedDeviceInfo.RegionCodeEnum.REGION_OTHER;
                    case ExtendedDeviceInfo.RegionCodeEnum.REGION_OTHER:
                        return ExtendedDeviceInfo.RegionCodeEnum.REGION_EU_CSMA;
                    default:
                        return CurrentRegionCode;
                }
            }
        }

        public override void FindBluetoothDevices()
        {
            BluetoothDevices.Clear();
            base.FindBluetoothDevices();
        }

        public void HandleSearchCompleted()
        {
            _filteringSearcher.HandleSearchCompleted();
        }

        public void Setup(TextBlock description)
        {
            _description = description;
        }

        public void SetDescription(string description)
        {
            if (_description != null)
            {
                _description.Text = description;
            }
        }

        public bool CheckRegioncode(ExtendedDeviceInfo deviceInfo)
        {
            return true;
        }

        public void Done()
        {
            NotifyOfPropertyChange(() => CurrentRegionCode);
            NotifyOfPropertyChange(() => NewRegionCode);
        }

        /// <summary>
        /// Asks the selected device for its device info; it answers only in service mode.
        /// </summary>
        public void CheckServiceMode(Action<bool> findCompleted)
        {
            _filteringSearcher.CheckServiceMode(SelectedDevice, findCompleted);
        }

        /// <summary>
        /// Writes the new region code of the selected device into its settings (the device layer's region-code
        /// storage write), then goes on with <paramref name="completed"/>.
        /// </summary>
        public void WriteSetting(Action completed)
        {
            var request = M1StorageAccessWriteRequest.CreateRegionCode(NewRegionCode, (ulong)SelectedDevice.AddressAsLong);
            SendToDevice<M1BluetoothWriteConfigResponse>(request,
                r => r.status.AsOperationStatus(), r => r.errorMessage,
                written =>
                {
                    if (written != null)
                    {
                        completed();
                    }
                });
        }
    }
}
