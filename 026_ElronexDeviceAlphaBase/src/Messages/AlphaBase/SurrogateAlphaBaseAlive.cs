/*
 * Serializes AlphaBaseAlive for the Alive command, tagged with the ExternalPc then BaseStation
 * device types. The message has no content, matching a MinContentLength of zero, so neither method
 * writes or reads any byte.
 */
using System.IO;

namespace Elronex.Device.AlphaBase.Messages.AlphaBase
{
    [AlphaBaseMessage(AlphaBaseMessageCommand.Alive, AlphaBaseDeviceType.ExternalPc, AlphaBaseDeviceType.BaseStation, MinContentLength = 0)]
    internal class SurrogateAlphaBaseAlive : AlphaBaseMessageSurrogate<AlphaBaseAlive>
    {
        public SurrogateAlphaBaseAlive(IChecksum checksum) : base(checksum)
        {
        }

        public override void WriteToStream(AlphaBaseAlive messageData, Stream stream)
        {
        }

        public override void ReadFromStream(AlphaBaseAlive messageData, Stream stream)
        {
        }
    }
}
