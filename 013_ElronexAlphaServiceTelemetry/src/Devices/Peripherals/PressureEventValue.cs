/*
 * Stores Psi and Bar as two independent values, with no conversion, for event payloads.
 */
namespace Elronex.AlphaService.Telemetry.Devices.Peripherals
{
    using Elronex.Device.AlphaBase.Messages;

    public class PressureEventValue : PressureBase
    {
        public override double Psi { get; set; }
        public override double Bar { get; set; }
    }
}
