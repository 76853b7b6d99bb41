/*
 * The system information request carries no payload bytes of its own, and nothing is read back
 * into it: both methods are empty.
 */
using System.IO;

namespace Elronex.Device.SLS.TagWriter.Messages
{
    [TWN4MessageAttribute(13, 1)]
    internal class SurrogateISO15693GetSystemInformationRequest : TWN4MessageSurrogate<ISO15693GetSystemInformationRequest>
    {
        public override void WriteToStream(ISO15693GetSystemInformationRequest messageData, Stream stream)
        {
        }

        public override void ReadFromStream(ISO15693GetSystemInformationRequest messageData, Stream stream)
        {
        }
    }
}
