/*
 * Round-trips the clock date reply as a single acknowledgement byte. Writing keeps the low eight
 * bits of ack, and reading stores ReadByte's int result, which is -1 once the stream is exhausted.
 */
using System.IO;

namespace Elronex.Device.TagWriter.Messages
{
    [AlphaScoutMessage(AlphaScoutMessageCommand.ResponseClockDate, MinContentLength = 3)]
    internal class SurrogateAlphaScoutClockDateResponse : AlphaScoutMessageSurrogate<AlphaScoutClockDateResponse>
    {
        public override void WriteToStream(AlphaScoutClockDateResponse messageData, Stream stream)
        {
            stream.WriteByte((byte)messageData.ack);
        }

        public override void ReadFromStream(AlphaScoutClockDateResponse messageData, Stream stream)
        {
            messageData.ack = stream.ReadByte();
        }
    }
}
