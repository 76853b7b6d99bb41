/*
 * Serializes AlphaBaseShutdown for the Shutdown command, tagged with ExternalPc then BaseStation.
 * The message has no body, so neither WriteToStream nor ReadFromStream touches the stream.
 */
using System.IO;

namespace Elronex.Device.AlphaBase.Messages.AlphaBase
{
    [AlphaBaseMessage(AlphaBaseMessageCommand.Shutdown, AlphaBaseDeviceType.ExternalPc, AlphaBaseDeviceType.BaseStation, MinContentLength = 0)]
    internal class SurrogateAlphaBaseShutdown : AlphaBaseMessageSurrogate<AlphaBaseShutdown>
    {
        public SurrogateAlphaBaseShutdown(IChecksum checksum) : base(checksum)
        {
        }

        public override void WriteToStream(AlphaBaseShutdown messageData, Stream stream)
        {
        }

        public override void ReadFromStream(AlphaBaseShutdown messageData, Stream stream)
        {
        }
    }
}
