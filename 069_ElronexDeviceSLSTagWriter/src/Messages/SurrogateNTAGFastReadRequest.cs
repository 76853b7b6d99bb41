/*
 * Writes the start page and the page count as one byte each, so values above 255 wrap; reading is
 * a no-op.
 */
using System.IO;

namespace Elronex.Device.SLS.TagWriter.Messages
{
    [TWN4MessageAttribute(0x20, 0x02)]
    internal class SurrogateNTAGFastReadRequest : TWN4MessageSurrogate<NTAGFastReadRequest>
    {
        public override void WriteToStream(NTAGFastReadRequest messageData, Stream stream)
        {
            stream.WriteByte((byte)messageData.start_page);
            stream.WriteByte((byte)messageData.number_of_pages);
        }

        public override void ReadFromStream(NTAGFastReadRequest messageData, Stream stream)
        {
        }
    }
}
