/*
 * Owner of the M1 firmware switch wizard, including Bluetooth discovery. It exposes the current
 * and new region codes, the update direction and the selected firmware package.
 * HandleSearchCompleted is called at the end of a device search, Setup takes a description
 * TextBlock, and SetDescription takes the description text.
 */
using System.Windows.Controls;
using ELRONEX.Scba.M1;

namespace Elronex.AlphaControl.Application.ViewModels.TagWriter.M1
{
    public interface IFirmwareSwitchOwner : M1Wizard.IM1WizardOwner, IBluetoothOwner
    {
        ExtendedDeviceInfo.RegionCodeEnum CurrentRegionCode { get; }

        ExtendedDeviceInfo.RegionCodeEnum NewRegionCode { get; }

        UpdateDirections UpdateDirection { get; set; }

        Elronex.AlphaControl.Application.ViewModels.FirmwareUpdates.M1.FirmwarePackageModel SelectedUpdate { get; set; }

        void HandleSearchCompleted();

        void Setup(TextBlock description);
        void SetDescription(string description);
    }
}
