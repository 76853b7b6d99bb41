/*
 * Transfers the lasting time setting as one byte by writing the enum's underlying value and
 * reading it back with a cast. An unnamed byte value is stored unchanged, and end of stream yields
 * -1 cast to the enum.
 */
using System.IO;

namespace Elronex.Device.TagWriter.Messages
{
    [AlphaScoutMessage(AlphaScoutMessageCommand.RequestLastingTimeForFirefighterName)]
    internal class SurrogateAlphaScoutLastingTimeForFirefighterNameRequest : AlphaScoutMessageSurrogate<AlphaScoutLastingTimeForFirefighterNameRequest>
    {
        public override void WriteToStream(AlphaScoutLastingTimeForFirefighterNameRequest messageData, Stream stream)
        {
            stream.WriteByte((byte)messageData.lasting_time);
        }

        public override void ReadFromStream(AlphaScoutLastingTimeForFirefighterNameRequest messageData, Stream stream)
        {
            messageData.lasting_time = (AlphaScoutLastingTimeForFirefighterNameRequest.LastingTime)stream.ReadByte();
        }
    }
}
