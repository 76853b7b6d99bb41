/*
 * Reads a skipped first byte and a result byte. On a result of 1, a fixed 16 bytes follow as data,
 * with no length byte. SpecialMessageSLSBase reads page 248 with this response.
 */
using System.IO;

namespace Elronex.Device.SLS.TagWriter.Messages
{
    [TWN4MessageAttribute()]
    internal class SurrogateNTAGReadResponse : TWN4MessageSurrogate<NTAGReadResponse>
    {
        public override void WriteToStream(NTAGReadResponse messageData, Stream stream)
        {            
        }

        public override void ReadFromStream(NTAGReadResponse messageData, Stream stream)
        {
            stream.ReadByte();
            messageData.result = stream.ReadByte() == 1;
            if (messageData.result)
            {
                var data = new byte[16];
                stream.Read(data, 0, data.Length);
                messageData.data = data;
            }
        }
    }
}
