/*
 * Carries the clock time reply as one acknowledgement byte. Ack is narrowed to a byte on write,
 * and on read the raw ReadByte value is kept, which is -1 at end of stream.
 */
using System.IO;

namespace Elronex.Device.TagWriter.Messages
{
    [AlphaScoutMessage(AlphaScoutMessageCommand.ResponseClockTime, MinContentLength = 3)]
    internal class SurrogateAlphaScoutClockTimeResponse : AlphaScoutMessageSurrogate<AlphaScoutClockTimeResponse>
    {
        public override void WriteToStream(AlphaScoutClockTimeResponse messageData, Stream stream)
        {
            stream.WriteByte((byte)messageData.ack);
        }

        public override void ReadFromStream(AlphaScoutClockTimeResponse messageData, Stream stream)
        {
            messageData.ack = stream.ReadByte();
        }
    }
}
