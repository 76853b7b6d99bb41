/*
 * Tracks the selected M1 firmware package and is notified when a search for the latest firmware
 * starts and when it finishes.
 */
using Elronex.AlphaControl.Infrastructure.M1.FirmwareUpdates;

namespace Elronex.AlphaControl.Application.ViewModels.FirmwareUpdates.M1
{
    public interface IFirmwareConsumer
    {
        FirmwarePackageModel SelectedUpdate { get; set; }

        void ShowSelectFirmwareVersion();

        void SelectFirmwarePackage(IFirmwarePackage package);

        void FindLatestFirmwareStarted();

        void FindLatestFirmwareDone();
    }
}
