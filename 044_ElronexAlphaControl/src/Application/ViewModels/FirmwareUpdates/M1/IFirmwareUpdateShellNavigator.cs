/*
 * M1 counterpart of the firmware navigator, taking its packages from the M1 firmware update
 * infrastructure.
 */
using Elronex.AlphaControl.Infrastructure.M1.FirmwareUpdates;

namespace Elronex.AlphaControl.Application.ViewModels.FirmwareUpdates.M1
{
    public interface IFirmwareUpdateShellNavigator
    {
        FirmwarePackageModel SelectedUpdate { get; set; }

        void ShowSelectFirmwareVersion();

        void SelectFirmwarePackage(IFirmwarePackage package);
    }
}
