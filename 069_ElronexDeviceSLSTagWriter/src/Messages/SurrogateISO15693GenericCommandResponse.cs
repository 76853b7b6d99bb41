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
            // The first byte is skipped and the result is taken from the second byte. Data follows
            // only if bytes remain, as a length byte then that many bytes.
            stream.ReadByte();
            messageData.result = stream.ReadByte() != 0;
            if (stream.Position < stream.Length)
            {
                var data = new byte[stream.ReadByte()];
                stream.Read(data, 0, data.Length);
                messageData.data = data;
            }
        }
    }
}
