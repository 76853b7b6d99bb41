/*
 * Round-trips the pressure alarm reply as a single acknowledgement byte. Writing narrows ack to
 * eight bits, and reading stores ReadByte's result, which is -1 at end of stream.
 */
using System.IO;

namespace Elronex.Device.TagWriter.Messages
{
    [AlphaScoutMessage(AlphaScoutMessageCommand.ResponsePressureAlarm, MinContentLength = 3)]
    internal class SurrogateAlphaScoutPressureAlarmResponse : AlphaScoutMessageSurrogate<AlphaScoutPressureAlarmResponse>
    {
        public override void WriteToStream(AlphaScoutPressureAlarmResponse messageData, Stream stream)
        {
            stream.WriteByte((byte)messageData.ack);
        }

        public override void ReadFromStream(AlphaScoutPressureAlarmResponse messageData, Stream stream)
        {
            messageData.ack = stream.ReadByte();
        }
    }
}
