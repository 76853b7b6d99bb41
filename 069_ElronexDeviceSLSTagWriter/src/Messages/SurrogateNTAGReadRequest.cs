/*
 * Writes only the page number as one byte, so pages above 255 wrap; reading is a no-op.
 */
using System.IO;

namespace Elronex.Device.SLS.TagWriter.Messages
{
    [TWN4MessageAttribute(0x20, 0x00)]
    internal class SurrogateNTAGReadRequest : TWN4MessageSurrogate<NTAGReadRequest>
    {
        public override void WriteToStream(NTAGReadRequest messageData, Stream stream)
        {
            stream.WriteByte((byte)messageData.page);
        }

        public override void ReadFromStream(NTAGReadRequest messageData, Stream stream)
        {
        }
    }
}
