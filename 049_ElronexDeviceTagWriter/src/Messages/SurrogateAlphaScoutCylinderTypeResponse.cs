/*
 * Serializes the cylinder type reply as a single acknowledgement byte. The write truncates ack to
 * eight bits, and the read keeps ReadByte's int, which becomes -1 when no byte is left.
 */
using System.IO;

namespace Elronex.Device.TagWriter.Messages
{
    [AlphaScoutMessage(AlphaScoutMessageCommand.ResponseCylinderType, MinContentLength = 3)]
    internal class SurrogateAlphaScoutCylinderTypeResponse : AlphaScoutMessageSurrogate<AlphaScoutCylinderTypeResponse>
    {
        public override void WriteToStream(AlphaScoutCylinderTypeResponse messageData, Stream stream)
        {
            stream.WriteByte((byte)messageData.ack);
        }

        public override void ReadFromStream(AlphaScoutCylinderTypeResponse messageData, Stream stream)
        {
            messageData.ack = stream.ReadByte();
        }
    }
}
