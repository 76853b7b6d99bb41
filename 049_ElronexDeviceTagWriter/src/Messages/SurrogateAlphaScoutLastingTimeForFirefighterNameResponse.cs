/*
 * Encodes the lasting time reply as one acknowledgement byte. The byte written is ack's low eight
 * bits, and the value read is ReadByte's int, which is -1 when the stream has nothing left.
 */
using System.IO;

namespace Elronex.Device.TagWriter.Messages
{
    [AlphaScoutMessage(AlphaScoutMessageCommand.ResponseLastingTimeForFirefighterName, MinContentLength = 3)]
    internal class SurrogateAlphaScoutLastingTimeForFirefighterNameResponse : AlphaScoutMessageSurrogate<AlphaScoutLastingTimeForFirefighterNameResponse>
    {
        public override void WriteToStream(AlphaScoutLastingTimeForFirefighterNameResponse messageData, Stream stream)
        {
            stream.WriteByte((byte)messageData.ack);
        }

        public override void ReadFromStream(AlphaScoutLastingTimeForFirefighterNameResponse messageData, Stream stream)
        {
            messageData.ack = stream.ReadByte();
        }
    }
}
