/*
 * Round-trips the self-test reply as one acknowledgement byte. Ack is narrowed to eight bits when
 * written and read back as ReadByte's int, which is -1 when the stream is exhausted.
 */
using System.IO;

namespace Elronex.Device.TagWriter.Messages
{
    [AlphaScoutMessage(AlphaScoutMessageCommand.ResponseSelfTest, MinContentLength = 3)]
    internal class SurrogateAlphaScoutSelfTestResponse : AlphaScoutMessageSurrogate<AlphaScoutSelfTestResponse>
    {
        public override void WriteToStream(AlphaScoutSelfTestResponse messageData, Stream stream)
        {
            stream.WriteByte((byte)messageData.ack);
        }

        public override void ReadFromStream(AlphaScoutSelfTestResponse messageData, Stream stream)
        {
            messageData.ack = stream.ReadByte();
        }
    }
}
