/*
 * Sends the reset value as a single byte. On read, the value is cast to byte, so a missing byte at
 * end of stream becomes 255 rather than -1.
 */
using System.IO;

namespace Elronex.Device.TagWriter.Messages
{
    [AlphaScoutMessage(AlphaScoutMessageCommand.RequestReset)]
    internal class SurrogateAlphaScoutResetRequest : AlphaScoutMessageSurrogate<AlphaScoutResetRequest>
    {
        public override void WriteToStream(AlphaScoutResetRequest messageData, Stream stream)
        {
            stream.WriteByte((byte)messageData.reset);
        }

        public override void ReadFromStream(AlphaScoutResetRequest messageData, Stream stream)
        {
            messageData.reset = (byte)stream.ReadByte();
        }
    }
}
