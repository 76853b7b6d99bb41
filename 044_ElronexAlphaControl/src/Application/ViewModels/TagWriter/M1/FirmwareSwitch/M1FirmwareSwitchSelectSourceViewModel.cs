/*
 * Holds the source-selection step. It starts a Bluetooth search when it activates, shows the
 * chosen device's firmware protocol and the action that would follow, and decides whether the
 * wizard may advance. The region code and selected device are read live from the wizard owner on
 * each access. So after Select, HandleRegionCode rebuilds the two texts from the owner's new state
 * and raises change notices. Only the EU_CSMA and OTHER regions can go forward. UK and AUS get an
 * incompatibility error, and any other region is treated as no device selected.
 */
using System;
using Caliburn.Micro;
using Elronex.AlphaControl.Application.Coroutines;
using Elronex.AlphaControl.Application.ViewModels.TagWriter.M1.M1Wizard;
using Elronex.AlphaControl.Application.ViewModels.TagWriter.M1;
using Elronex.AlphaControl.Domain.Models;
using Elronex.AlphaControl.Properties;
using ELRONEX.Scba.M1;

namespace Elronex.AlphaControl.Application.ViewModels.TagWriter.M1.FirmwareSwitch
{
    public class M1FirmwareSwitchSelectSourceViewModel : M1WizardSubViewModelBase<IFirmwareSwitchOwner>, IM1FirmwareSwitchSelectSourceViewModel
    {
        /// <summary>
        /// Read from the owner on every access, unlike the apply step, which copies it once.
        /// </summary>
        private ExtendedDeviceInfo.RegionCodeEnum regionCode { get { return this.M1WizardOwner.CurrentRegionCode; } }
        private BluetoothDeviceModel selectedDevice { get { return this.M1WizardOwner.SelectedDevice; } }


        public M1FirmwareSwitchSelectSourceViewModel(IM1WizardViewModelParent parent)
            : base(parent)
        {
        }

        public override string Caption
        {
            get { return Resources.M1FirmwareSwitchStep2Caption; }
        }

        public override string Description
        {
            get { return Resources.M1FirmwareSwitchStep2Description; }
        }

        /// <summary>
        /// CurrentFirmwareType and NextAction are plain auto-properties. Every writer must raise
        /// their change notices itself, as HandleRegionCode and ClearSelection do.
        /// </summary>
        public string CurrentFirmwareType { get; set; }
        public string NextAction { get; set; }

        /// <summary>
        /// The owner's collection is exposed directly. Clearing it here clears the owner's list.
        /// </summary>
        public IObservableCollection<Domain.Models.BlockableDeviceModel> Devices
        {
            get { return M1WizardOwner.Devices; }
        }

        public bool CanNext
        {
            get
            {
                // With no device selected, Next stays disabled whatever region the owner reports.
                if (selectedDevice == null) return false;
                return regionCode == ExtendedDeviceInfo.RegionCodeEnum.REGION_EU_CSMA || regionCode == ExtendedDeviceInfo.RegionCodeEnum.REGION_OTHER;
            }
        }

        private bool searching;
        public bool Searching
        {
            get { return searching; }
            set
            {
                // Change notification is raised only when the value actually changes. Setting the
                // same value twice raises one notice.
                if (this.searching != value)
                {
                    this.searching = value;
                    this.NotifyOfPropertyChange(() => Searching);
                }
            }
        }

        public void FindBluetoothDevices()
        {
            // The texts are reset before the search starts, so results from a previously selected
            // device are not shown during the new search.
            this.ClearSelection();
            this.Searching = true;
            M1WizardOwner.FindBluetoothDevices();
        }

        protected override void OnActivate()
        {
            base.OnActivate();
            // Every activation empties the device list and searches again, including a return to
            // this step from later steps.
            this.Devices.Clear();
            FindBluetoothDevices();
        }

        /// <summary>
        /// The completion is forwarded to the owner. The main wizard routes it here only while this
        /// step is active.
        /// </summary>
        public override void SearchCompleted()
        {
            Logger.Info("M1FirmwareSwitchSelectSourceViewModel SearchCompleted => M1WizardOwner.HandleSearchCompleted()");
            this.M1WizardOwner.HandleSearchCompleted();
        }

        public void TellReadInfo()
        {
            CurrentFirmwareType = Resources.M1FirmwareSwitchStep2QueryFirmwareType;
            NotifyOfPropertyChange(() => CurrentFirmwareType);
        }

        /// <summary>
        /// These cases match the ones HandleRegionCode uses for its texts, so an error dialog
        /// appears exactly where CanNext would be false for a selected device.
        /// </summary>
        public override void Next()
        {
            switch (regionCode)
            {
                case ExtendedDeviceInfo.RegionCodeEnum.REGION_EU_CSMA:
                case ExtendedDeviceInfo.RegionCodeEnum.REGION_OTHER:
                    base.Next();
                    return;
                case ExtendedDeviceInfo.RegionCodeEnum.REGION_UK:
                case ExtendedDeviceInfo.RegionCodeEnum.REGION_AUS:
                    ServiceLocator.Resolve<ICoRoutineFactory>().ErrorDialog(Resources.M1ProtocolSwitchIncompatible).Execute();
                    return;
                default:
                    ServiceLocator.Resolve<ICoRoutineFactory>().ErrorDialog(Resources.M1ConfigClonePleaseSelectDevice).Execute();
                    return;
            }
        }

        /// <summary>
        /// The owner's selection is updated first, because HandleRegionCode reads the region code
        /// from the owner afterward.
        /// </summary>
        public void Select(BluetoothDeviceModel device)
        {
            M1WizardOwner.Select(device);
            HandleRegionCode();
        }

        public void HandleRegionCode()
        {
            Logger.Info(String.Format("M1FirmwareSwitchSelectSourceViewModel handle regionCode {0} with selected {1}",regionCode, this.selectedDevice));
            // EU_CSMA shows the device as TDMA and offers a switch to CSMA. OTHER shows CSMA and
            // offers a switch to TDMA. UK and AUS get the no-update and incompatible texts. Any
            // other region falls back to the no-firmware text with an empty action.
            switch (regionCode)
            {
                case ExtendedDeviceInfo.RegionCodeEnum.REGION_EU_CSMA:
                    CurrentFirmwareType = String.Format(Resources.M1FirmwareSwitchStep2FirmwareType, Resources.M1ProtocolTDMA);
                    NextAction = Resources.M1ProtocolSwitchToCSMA;
                    break;
                case ExtendedDeviceInfo.RegionCodeEnum.REGION_OTHER:
                    CurrentFirmwareType = String.Format(Resources.M1FirmwareSwitchStep2FirmwareType, Resources.M1ProtocolCSMA);
                    NextAction = Resources.M1ProtocolSwitchToTDMA;
                    break;
                case ExtendedDeviceInfo.RegionCodeEnum.REGION_UK:
                case ExtendedDeviceInfo.RegionCodeEnum.REGION_AUS:
                    CurrentFirmwareType = Resources.M1ProtocolSwitchNoUpdate;
                    NextAction = Resources.M1ProtocolSwitchIncompatible;
                    break;
                default:
                    CurrentFirmwareType = Resources.M1FirmwareSwitchStep2NoFirmwareType;
                    NextAction = String.Empty;
                    break;
            }
            NotifyOfPropertyChange(() => CurrentFirmwareType);
            NotifyOfPropertyChange(() => NextAction);
            // CanNext depends on the region, so it is raised together with the texts.
            NotifyOfPropertyChange(() => CanNext);
        }

        private void ClearSelection()
        {
            CurrentFirmwareType = Resources.M1FirmwareSwitchStep2NoFirmwareType;
            NextAction = String.Empty;
            NotifyOfPropertyChange(() => CurrentFirmwareType);
            NotifyOfPropertyChange(() => NextAction);
            NotifyOfPropertyChange(() => CanNext);
        }
    }
}
