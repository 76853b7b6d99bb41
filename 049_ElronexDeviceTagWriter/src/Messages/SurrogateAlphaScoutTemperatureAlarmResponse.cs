/*
 * Carries one acknowledgement byte for the temperature alarm reply.
 */
using System.IO;

namespace Elronex.Device.TagWriter.Messages
{
    [AlphaScoutMessage(AlphaScoutMessageCommand.ResponseTemperatureAlarm, MinContentLength = 3)]
    internal class SurrogateAlphaScoutTemperatureAlarmResponse : AlphaScoutMessageSurrogate<AlphaScoutTemperatureAlarmResponse>
    {
        public override void WriteToStream(AlphaScoutTemperatureAlarmResponse messageData, Stream stream)
        {
            stream.WriteByte((byte)messageData.ack);
        }

        public override void ReadFromStream(AlphaScoutTemperatureAlarmResponse messageData, Stream stream)
        {
            // When no byte remains after the current position, ack is left untouched and
            // RawErrorCode is set to 241 instead of reading past the end.
            if (stream.Length - stream.Position < 1)
            {
                RawErrorCode = 241;
            }
            else
            {
                messageData.ack = stream.ReadByte();
            }
        }
    }
}
