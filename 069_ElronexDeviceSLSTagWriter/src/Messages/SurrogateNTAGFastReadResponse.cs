/*
 * Reads a skipped first byte and a result byte equal to 1, then a length byte and that many data
 * bytes. SpecialMessageSLSBase deserializes this data as the tag writer reply.
 */
using System.IO;

namespace Elronex.Device.SLS.TagWriter.Messages
{
    [TWN4MessageAttribute()]
    internal class SurrogateNTAGFastReadResponse : TWN4MessageSurrogate<NTAGFastReadResponse>
    {
        public override void WriteToStream(NTAGFastReadResponse messageData, Stream stream)
        {            
        }

        public override void ReadFromStream(NTAGFastReadResponse messageData, Stream stream)
        {
            stream.ReadByte();
            messageData.result = stream.ReadByte() == 1;
            if (messageData.result)
            {
                var data = new byte[stream.ReadByte()];
                stream.Read(data, 0, data.Length);
                messageData.data = data;
            }
        }
    }
}
