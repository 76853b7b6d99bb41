/*
 * Sends the temperature alarm level as one byte and reads it back with a byte cast, so only the
 * low eight bits are kept and end of stream gives 255.
 */
using System.IO;

namespace Elronex.Device.TagWriter.Messages
{
    [AlphaScoutMessage(AlphaScoutMessageCommand.RequestTemperatureAlarm)]
    internal class SurrogateAlphaScoutTemperatureAlarmRequest : AlphaScoutMessageSurrogate<AlphaScoutTemperatureAlarmRequest>
    {
        public override void WriteToStream(AlphaScoutTemperatureAlarmRequest messageData, Stream stream)
        {
            stream.WriteByte((byte)messageData.temp_level);
        }

        public override void ReadFromStream(AlphaScoutTemperatureAlarmRequest messageData, Stream stream)
        {
            messageData.temp_level = (byte)stream.ReadByte();
        }
    }
}
