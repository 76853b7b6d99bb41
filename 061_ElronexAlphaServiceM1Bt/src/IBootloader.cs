/*
 * Contract that Bootloader implements: two start steps, cancellation, progress polling, and
 * read-only reset and start flags.
 */
using Elronex.Device.M1.Bt;
using Elronex.Device.M1.Bt.Messages;
using Elronex.Logging;

namespace Elronex.AlphaService.M1.Bt
{
    public interface IBootloader
    {
        M1BluetoothResetStatus ResetPerformed { get; }
        bool UpdateStarted { get; }

        void Cancel();
        M1BluetoothFirmwareProgress GetProgress();
        void Process_Step1();
        void Process_Step2();
    }
}
