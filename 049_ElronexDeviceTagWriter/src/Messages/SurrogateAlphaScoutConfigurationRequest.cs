/*
 * The configuration request carries no payload: both stream methods are empty. GetDirection
 * reports Request for whatever command it is given instead of deriving the direction from that
 * command.
 */
using System.IO;

namespace Elronex.Device.TagWriter.Messages
{
    [AlphaScoutMessage(AlphaScoutMessageCommand.RequestConfiguration)]
    internal class SurrogateAlphaScoutConfigurationRequest : AlphaScoutMessageSurrogate<AlphaScoutConfigurationRequest>
    {
        public override void WriteToStream(AlphaScoutConfigurationRequest messageData, Stream stream)
        {
        }

        public override void ReadFromStream(AlphaScoutConfigurationRequest messageData, Stream stream)
        {
        }

        protected override MessageDirection GetDirection(AlphaScoutMessageCommand command)
        {
            return MessageDirection.Request;
        }
    }
}
