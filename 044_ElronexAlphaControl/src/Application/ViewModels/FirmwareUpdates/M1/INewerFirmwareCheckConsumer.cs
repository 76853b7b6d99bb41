/*
 * Receives the firmware package chosen by a newer-firmware check.
 */
namespace Elronex.AlphaControl.Application.ViewModels.FirmwareUpdates.M1
{
    public interface INewerFirmwareCheckConsumer
    {
        FirmwarePackageModel SelectedUpdate { get; set; }
    }
}
