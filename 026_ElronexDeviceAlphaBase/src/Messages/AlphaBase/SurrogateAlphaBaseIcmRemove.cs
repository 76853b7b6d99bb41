/*
 * Serializes AlphaBaseIcmRemove under the RelayedData command, tagged with ExternalPc then
 * RadioModule. The message carries no content, so both stream methods leave the stream as it is.
 */
using System.IO;

namespace Elronex.Device.AlphaBase.Messages.AlphaBase
{
    [AlphaBaseMessage(AlphaBaseMessageCommand.RelayedData, AlphaBaseDeviceType.ExternalPc, AlphaBaseDeviceType.RadioModule, MinContentLength = 0)]
    internal class SurrogateAlphaBaseIcmRemove : AlphaBaseMessageSurrogate<AlphaBaseIcmRemove>
    {
        public SurrogateAlphaBaseIcmRemove(IChecksum checksum) : base(checksum)
        {
        }

        public override void WriteToStream(AlphaBaseIcmRemove messageData, Stream stream)
        {
        }

        public override void ReadFromStream(AlphaBaseIcmRemove messageData, Stream stream)
        {
        }
    }
}
