/*
 * Navigator for firmware update screens: holds the chosen package model and switches to version
 * selection.
 */
using Lib.FirmwareDownloads;

namespace Elronex.AlphaControl.Application.ViewModels.FirmwareUpdates
{
    public interface IFirmwareUpdateShellNavigator
    {
        FirmwarePackageModel SelectedUpdate { get; set; }

        void ShowSelectFirmwareVersion();

        void SelectFirmwarePackage(IFirmwarePackage package);
    }
}
