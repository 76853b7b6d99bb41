/*
 * The version request carries no payload: both methods are empty, so nothing is written or read.
 */
using System.IO;

namespace Elronex.Device.SLS.TagWriter.Messages
{
    [TWN4MessageAttribute(0x20, 0x05)]
    internal class SurrogateNTAGGetVersionRequest : TWN4MessageSurrogate<NTAGGetVersionRequest>
    {
        public override void WriteToStream(NTAGGetVersionRequest messageData, Stream stream)
        {
        }

        public override void ReadFromStream(NTAGGetVersionRequest messageData, Stream stream)
        {
        }
    }
}
