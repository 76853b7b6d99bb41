/*
 * The configuration response has an empty body: writing and reading touch nothing in the stream.
 * GetDirection returns Response unconditionally, whichever command value the caller passes in.
 */
using System.IO;

namespace Elronex.Device.TagWriter.Messages
{
    [AlphaScoutMessage(AlphaScoutMessageCommand.ResponseConfiguration)]
    internal class SurrogateAlphaScoutConfigurationResponse : AlphaScoutMessageSurrogate<AlphaScoutConfigurationResponse>
    {
        public override void WriteToStream(AlphaScoutConfigurationResponse messageData, Stream stream)
        {
        }

        public override void ReadFromStream(AlphaScoutConfigurationResponse messageData, Stream stream)
        {
        }

        protected override MessageDirection GetDirection(AlphaScoutMessageCommand command)
        {
            return MessageDirection.Response;
        }
    }
}
