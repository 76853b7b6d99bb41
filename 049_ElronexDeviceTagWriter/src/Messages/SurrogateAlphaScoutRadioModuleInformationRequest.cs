/*
 * Encodes nothing for the radio module information request because both stream methods are empty.
 * Unlike some other empty requests, it keeps the inherited GetDirection.
 */
using System.IO;

namespace Elronex.Device.TagWriter.Messages
{
    [AlphaScoutMessage(AlphaScoutMessageCommand.RequestRadioModuleInformation)]
    internal class SurrogateAlphaScoutRadioModuleInformationRequest : AlphaScoutMessageSurrogate<AlphaScoutRadioModuleInformationRequest>
    {
        public override void WriteToStream(AlphaScoutRadioModuleInformationRequest messageData, Stream stream)
        {
        }

        public override void ReadFromStream(AlphaScoutRadioModuleInformationRequest messageData, Stream stream)
        {
        }
    }
}
