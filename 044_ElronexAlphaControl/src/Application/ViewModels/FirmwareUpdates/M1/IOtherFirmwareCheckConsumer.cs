/*
 * Backs a list of M1 firmware packages with an observable Packages collection, a Loading flag and
 * the selected entry, and accepts package selection.
 */
using Caliburn.Micro;
using Elronex.AlphaControl.Infrastructure.M1.FirmwareUpdates;

namespace Elronex.AlphaControl.Application.ViewModels.FirmwareUpdates.M1
{
    public interface IOtherFirmwareCheckConsumer
    {
        bool Loading { get; set; }

        IObservableCollection<FirmwarePackageModel> Packages { get; set; }

        FirmwarePackageModel SelectedFirmware { get; set; }

        void SelectFirmwarePackage(IFirmwarePackage package);
    }
}
