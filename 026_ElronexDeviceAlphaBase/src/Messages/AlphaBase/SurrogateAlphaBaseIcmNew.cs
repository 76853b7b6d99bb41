/*
 * Serializes AlphaBaseIcmNew for the NewFirefighter command, tagged through HackedAlphaBaseMessage
 * with RadioModule then BaseStation. The body is empty, so neither stream method reads or writes.
 */
using System.IO;

namespace Elronex.Device.AlphaBase.Messages.AlphaBase
{
    [HackedAlphaBaseMessage(AlphaBaseMessageCommand.NewFirefighter, AlphaBaseDeviceType.RadioModule, AlphaBaseDeviceType.BaseStation, MinContentLength = 0)]
    internal class SurrogateAlphaBaseIcmNew : AlphaBaseMessageSurrogate<AlphaBaseIcmNew>
    {
        public SurrogateAlphaBaseIcmNew(IChecksum checksum) : base(checksum)
        {
        }

        public override void WriteToStream(AlphaBaseIcmNew messageData, Stream stream)
        {
        }

        public override void ReadFromStream(AlphaBaseIcmNew messageData, Stream stream)
        {
        }
    }
}
