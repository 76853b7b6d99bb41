/*
 * Serializes AlphaBaseIcmGoodSignal for the GoodSignal command, tagged through
 * HackedAlphaBaseMessage with RadioModule then BaseStation. The message has no body, so both
 * stream methods are empty and MinContentLength is zero.
 */
using System.IO;

namespace Elronex.Device.AlphaBase.Messages.AlphaBase
{
    [HackedAlphaBaseMessage(AlphaBaseMessageCommand.GoodSignal, AlphaBaseDeviceType.RadioModule, AlphaBaseDeviceType.BaseStation, MinContentLength = 0)]
    internal class SurrogateAlphaBaseIcmGoodSignal : AlphaBaseMessageSurrogate<AlphaBaseIcmGoodSignal>
    {
        public SurrogateAlphaBaseIcmGoodSignal(IChecksum checksum) : base(checksum)
        {
        }

        public override void WriteToStream(AlphaBaseIcmGoodSignal messageData, Stream stream)
        {
        }

        public override void ReadFromStream(AlphaBaseIcmGoodSignal messageData, Stream stream)
        {
        }
    }
}
