/*
 * Reads only the status: the first byte is skipped, and the second must equal 1 for result to be
 * true. Any later bytes are left unread.
 */
using System.IO;

namespace Elronex.Device.SLS.TagWriter.Messages
{
    [TWN4MessageAttribute(0x00)]
    internal class SurrogateISO15693WriteSingleBlockResponse : TWN4MessageSurrogate<ISO15693WriteSingleBlockResponse>
    {
        public override void WriteToStream(ISO15693WriteSingleBlockResponse messageData, Stream stream)
        {            
        }

        public override void ReadFromStream(ISO15693WriteSingleBlockResponse messageData, Stream stream)
        {
            stream.ReadByte();
            messageData.result = stream.ReadByte() == 1;
        }
    }
}
