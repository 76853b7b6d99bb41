/*
 * Encodes a request for a range of data pages as two bytes, first page then page count, each cut
 * to its low eight bits when written. Reading stores the raw ReadByte results, which are -1 if the
 * stream ends early.
 */
using System.IO;

namespace Elronex.Device.TagWriter.Messages
{
    [AlphaScoutMessage(AlphaScoutMessageCommand.RequestDataPages)]
    internal class SurrogateAlphaScoutDataPagesRequest : AlphaScoutMessageSurrogate<AlphaScoutDataPagesRequest>
    {
        public override void WriteToStream(AlphaScoutDataPagesRequest messageData, Stream stream)
        {
            stream.WriteByte((byte)messageData.first_page);
            stream.WriteByte((byte)messageData.number_of_pages);
        }

        public override void ReadFromStream(AlphaScoutDataPagesRequest messageData, Stream stream)
        {
            messageData.first_page = stream.ReadByte();
            messageData.number_of_pages = stream.ReadByte();
        }
    }
}
