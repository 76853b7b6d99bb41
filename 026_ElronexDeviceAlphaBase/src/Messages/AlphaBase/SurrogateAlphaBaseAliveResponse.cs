/*
 * Serializes AlphaBaseAliveResponse under the same Alive command as AlphaBaseAlive, but with the
 * device types in the other order, BaseStation then ExternalPc. Its body is empty, so both stream
 * methods leave the stream untouched.
 */
using System.IO;

namespace Elronex.Device.AlphaBase.Messages.AlphaBase
{
    [AlphaBaseMessage(AlphaBaseMessageCommand.Alive, AlphaBaseDeviceType.BaseStation, AlphaBaseDeviceType.ExternalPc, MinContentLength = 0)]
    internal class SurrogateAlphaBaseAliveResponse : AlphaBaseMessageSurrogate<AlphaBaseAliveResponse>
    {
        public SurrogateAlphaBaseAliveResponse(IChecksum checksum) : base(checksum)
        {
        }

        public override void WriteToStream(AlphaBaseAliveResponse messageData, Stream stream)
        {
        }

        public override void ReadFromStream(AlphaBaseAliveResponse messageData, Stream stream)
        {
        }
    }
}
