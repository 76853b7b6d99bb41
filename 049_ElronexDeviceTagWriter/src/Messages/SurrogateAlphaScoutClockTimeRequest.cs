/*
 * Writes the clock hour and then the minute as two bytes, each through ToBcd, and reads them back
 * in the same order with FromBcd.
 */
using Elronex.Library.Extensions;
using System.IO;

namespace Elronex.Device.TagWriter.Messages
{
    [AlphaScoutMessage(AlphaScoutMessageCommand.RequestClockTime)]
    internal class SurrogateAlphaScoutClockTimeRequest : AlphaScoutMessageSurrogate<AlphaScoutClockTimeRequest>
    {
        public override void WriteToStream(AlphaScoutClockTimeRequest messageData, Stream stream)
        {
            stream.WriteByte(((byte)messageData.real_time_clock_hour).ToBcd());
            stream.WriteByte(((byte)messageData.real_time_clock_minute).ToBcd());
        }

        public override void ReadFromStream(AlphaScoutClockTimeRequest messageData, Stream stream)
        {
            // Each ReadByte result is cast to byte before FromBcd, so a missing byte reaches the
            // conversion as 255 rather than -1.
            messageData.real_time_clock_hour = ((byte)stream.ReadByte()).FromBcd();
            messageData.real_time_clock_minute = ((byte)stream.ReadByte()).FromBcd();
        }
    }
}
