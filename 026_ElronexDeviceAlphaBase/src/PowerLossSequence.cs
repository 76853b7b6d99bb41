/*
 * Orders the steps of a power-loss exchange, numbered from zero.
 */
namespace Elronex.Device.AlphaBase
{
    internal enum PowerLossSequence
    {
        AliveSent = 0x00,
        PowerLossReceived = 0x01,
        AliveAfterPowerLossSent = 0x02,
    }
}
