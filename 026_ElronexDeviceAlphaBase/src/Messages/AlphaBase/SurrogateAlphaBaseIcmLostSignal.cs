/*
 * Handles AlphaBaseIcmLostSignal for the LostSignal command, tagged through HackedAlphaBaseMessage
 * with RadioModule then BaseStation. No content bytes exist, so writing and reading do nothing and
 * MinContentLength stays zero.
 */
using System.IO;

namespace Elronex.Device.AlphaBase.Messages.AlphaBase
{
    [HackedAlphaBaseMessage(AlphaBaseMessageCommand.LostSignal, AlphaBaseDeviceType.RadioModule, AlphaBaseDeviceType.BaseStation, MinContentLength = 0)]
    internal class SurrogateAlphaBaseIcmLostSignal : AlphaBaseMessageSurrogate<AlphaBaseIcmLostSignal>
    {
        public SurrogateAlphaBaseIcmLostSignal(IChecksum checksum) : base(checksum)
        {
        }

        public override void WriteToStream(AlphaBaseIcmLostSignal messageData, Stream stream)
        {
        }

        public override void ReadFromStream(AlphaBaseIcmLostSignal messageData, Stream stream)
        {
        }
    }
}
