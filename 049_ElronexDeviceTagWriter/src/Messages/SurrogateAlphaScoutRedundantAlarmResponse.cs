/*
 * Serializes the redundant alarm reply as a single acknowledgement byte. Ack is cut to eight bits
 * on write, and on read the raw ReadByte int is kept, which is -1 if nothing remains.
 */
using System.IO;

namespace Elronex.Device.TagWriter.Messages
{
    [AlphaScoutMessage(AlphaScoutMessageCommand.ResponseRedundantAlarm, MinContentLength = 3)]
    internal class SurrogateAlphaScoutRedundantAlarmResponse : AlphaScoutMessageSurrogate<AlphaScoutRedundantAlarmResponse>
    {
        public override void WriteToStream(AlphaScoutRedundantAlarmResponse messageData, Stream stream)
        {
            stream.WriteByte((byte)messageData.ack);
        }

        public override void ReadFromStream(AlphaScoutRedundantAlarmResponse messageData, Stream stream)
        {
            messageData.ack = stream.ReadByte();
        }
    }
}
