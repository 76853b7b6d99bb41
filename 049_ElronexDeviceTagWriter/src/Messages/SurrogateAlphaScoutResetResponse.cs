/*
 * Carries the reset reply as one acknowledgement byte. The write keeps ack's low eight bits, and
 * the read stores ReadByte's int, which is -1 at end of stream.
 */
using System.IO;

namespace Elronex.Device.TagWriter.Messages
{
    [AlphaScoutMessage(AlphaScoutMessageCommand.ResponseReset, MinContentLength = 3)]
    internal class SurrogateAlphaScoutResetResponse : AlphaScoutMessageSurrogate<AlphaScoutResetResponse>
    {
        public override void WriteToStream(AlphaScoutResetResponse messageData, Stream stream)
        {
            stream.WriteByte((byte)messageData.ack);
        }

        public override void ReadFromStream(AlphaScoutResetResponse messageData, Stream stream)
        {
            messageData.ack = stream.ReadByte();
        }
    }
}
