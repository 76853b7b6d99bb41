/*
 * Packs three pressure alarm levels into three bytes in the fixed order high, medium, low, and
 * reading must follow the same order. Each value is cast to byte, so only its low eight bits
 * survive, and a missing byte reads back as 255.
 */
using System.IO;

namespace Elronex.Device.TagWriter.Messages
{
    [AlphaScoutMessage(AlphaScoutMessageCommand.RequestPressureAlarm)]
    internal class SurrogateAlphaScoutPressureAlarmRequest : AlphaScoutMessageSurrogate<AlphaScoutPressureAlarmRequest>
    {
        public override void WriteToStream(AlphaScoutPressureAlarmRequest messageData, Stream stream)
        {
            stream.WriteByte((byte)messageData.high_level);
            stream.WriteByte((byte)messageData.medium_level);
            stream.WriteByte((byte)messageData.low_level);
        }

        public override void ReadFromStream(AlphaScoutPressureAlarmRequest messageData, Stream stream)
        {
            messageData.high_level = (byte)stream.ReadByte();
            messageData.medium_level = (byte)stream.ReadByte();
            messageData.low_level = (byte)stream.ReadByte();
        }
    }
}
