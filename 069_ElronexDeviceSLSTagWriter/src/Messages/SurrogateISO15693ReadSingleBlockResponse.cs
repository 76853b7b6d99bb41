/*
 * Reads a skipped first byte and then a result byte. Only a result of exactly 1 is followed by a
 * length byte and that many block data bytes; otherwise block_data is left untouched.
 */
using System.IO;

namespace Elronex.Device.SLS.TagWriter.Messages
{
    [TWN4MessageAttribute(0x00)]
    internal class SurrogateISO15693ReadSingleBlockResponse : TWN4MessageSurrogate<ISO15693ReadSingleBlockResponse>
    {
        public override void WriteToStream(ISO15693ReadSingleBlockResponse messageData, Stream stream)
        {            
        }

        public override void ReadFromStream(ISO15693ReadSingleBlockResponse messageData, Stream stream)
        {
            stream.ReadByte();
            messageData.result = stream.ReadByte() == 1;
            if (messageData.result)
            {
                var data = new byte[stream.ReadByte()];
                stream.Read(data, 0, data.Length);
                messageData.block_data = data;
            }
        }
    }
}
