/*
 * Encodes the redundant alarm settings as an autosleep byte followed by a flag byte. Writing
 * always sets bit 0, adds bit 1 for the remaining-time display and adds bit 2 when a tag is
 * required. Reading ignores bit 0 and maps each clear bit to the other option.
 */
using System.IO;

namespace Elronex.Device.TagWriter.Messages
{
    [AlphaScoutMessage(AlphaScoutMessageCommand.RequestRedundantAlarm)]
    internal class SurrogateAlphaScoutRedundantAlarmRequest : AlphaScoutMessageSurrogate<AlphaScoutRedundantAlarmRequest>
    {
        public override void WriteToStream(AlphaScoutRedundantAlarmRequest messageData, Stream stream)
        {
            stream.WriteByte((byte)messageData.autosleep);
            // For example, RemainingTime with TagRequired gives 1|2|4 = 7, while CurrentPressure
            // with OpenParing gives 1.
            byte flags = 1;
            flags |= (byte)(messageData.display == AlphaScoutRedundantAlarmRequest.DefaultDisplay.RemainingTime ? 2 : 0);
            flags |= (byte)(messageData.pairing == AlphaScoutRedundantAlarmRequest.Pairing.TagRequired ? 4 : 0);
            stream.WriteByte(flags);
        }

        public override void ReadFromStream(AlphaScoutRedundantAlarmRequest messageData, Stream stream)
        {
            messageData.autosleep = (AlphaScoutRedundantAlarmRequest.AutoSleep)stream.ReadByte();
            byte flags = (byte)stream.ReadByte();
            messageData.display = (flags & 0x2) != 0 ? AlphaScoutRedundantAlarmRequest.DefaultDisplay.RemainingTime : AlphaScoutRedundantAlarmRequest.DefaultDisplay.CurrentPressure;
            messageData.pairing = (flags & 0x4) != 0 ? AlphaScoutRedundantAlarmRequest.Pairing.TagRequired : AlphaScoutRedundantAlarmRequest.Pairing.OpenParing;
        }
    }
}
