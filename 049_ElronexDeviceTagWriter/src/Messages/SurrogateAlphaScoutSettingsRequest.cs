/*
 * Nothing is encoded for the settings request: both stream methods are empty and direction comes
 * from the inherited GetDirection.
 */
using System.IO;

namespace Elronex.Device.TagWriter.Messages
{
    [AlphaScoutMessage(AlphaScoutMessageCommand.RequestSettings)]
    internal class SurrogateAlphaScoutSettingsRequest : AlphaScoutMessageSurrogate<AlphaScoutSettingsRequest>
    {
        public override void WriteToStream(AlphaScoutSettingsRequest messageData, Stream stream)
        {
        }

        public override void ReadFromStream(AlphaScoutSettingsRequest messageData, Stream stream)
        {
        }
    }
}
