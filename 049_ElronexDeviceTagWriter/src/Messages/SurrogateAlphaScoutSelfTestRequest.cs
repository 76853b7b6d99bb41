/*
 * The self-test request has no payload: both stream methods are empty and it uses the inherited
 * GetDirection.
 */
using System.IO;

namespace Elronex.Device.TagWriter.Messages
{
    [AlphaScoutMessage(AlphaScoutMessageCommand.RequestSelfTest)]
    internal class SurrogateAlphaScoutSelfTestRequest : AlphaScoutMessageSurrogate<AlphaScoutSelfTestRequest>
    {
        public override void WriteToStream(AlphaScoutSelfTestRequest messageData, Stream stream)
        {
        }

        public override void ReadFromStream(AlphaScoutSelfTestRequest messageData, Stream stream)
        {
        }
    }
}
