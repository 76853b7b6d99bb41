/*
 * Owner of the M1 config transfer wizard that also handles Bluetooth discovery. It reads the
 * configuration from a source device and writes it to a target device, and each operation reports
 * back through a bool callback.
 */
using Elronex.AlphaControl.Application.ViewModels.TagWriter.M1.M1Wizard;
using Elronex.AlphaControl.Domain.Models;

namespace Elronex.AlphaControl.Application.ViewModels.TagWriter.M1
{
    public interface IConfigTransferOwner : IM1WizardOwner, IBluetoothOwner
    {
        void ReadConfigDataFromSource(BlockableDeviceModel device, System.Action<bool> callback);

        void WriteConfigDataToTarget(BlockableDeviceModel device, System.Action<bool> callback);
    }
}
