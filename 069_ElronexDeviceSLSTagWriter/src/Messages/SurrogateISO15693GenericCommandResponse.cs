using System.IO;

namespace Elronex.Device.SLS.TagWriter.Messages
{
    [TWN4MessageAttribute(0x00)]
    internal class SurrogateISO15693GenericCommandResponse : TWN4MessageSurrogate<ISO15693GenericCommandResponse>
    {
        public override void WriteToStream(ISO15693GenericCommandResponse messageData, Stream stream)
        {            
        }

        public override void ReadFromStream(ISO15693GenericCommandResponse messageData, Stream stream)
        {
            // The first two bytes are skipped and the result is always set to true. Data follows
            // only if bytes remain, as a length byte then that many bytes.
            stream.ReadByte();
            stream.ReadByte();
            messageData.result = true;
            if (stream.Position < stream.Length)
            {
                var data = new byte[stream.ReadByte()];
                stream.Read(data, 0, data.Length);
                messageData.data = data;
            }
        }
    }
}
