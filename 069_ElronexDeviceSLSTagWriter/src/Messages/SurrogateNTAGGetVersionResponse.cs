/*
 * Reads a skipped first byte and a result byte. When the result equals 1, a fixed 8 bytes follow
 * as the version, with no length byte before them.
 */
using System.IO;

namespace Elronex.Device.SLS.TagWriter.Messages
{
    [TWN4MessageAttribute()]
    internal class SurrogateNTAGGetVersionResponse : TWN4MessageSurrogate<NTAGGetVersionResponse>
    {
        public override void WriteToStream(NTAGGetVersionResponse messageData, Stream stream)
        {            
        }

        public override void ReadFromStream(NTAGGetVersionResponse messageData, Stream stream)
        {
            stream.ReadByte();
            messageData.result = stream.ReadByte() == 1;
            if (messageData.result)
            {
                var data = new byte[8];
                stream.Read(data, 0, data.Length);
                messageData.version = data;
            }
        }
    }
}
