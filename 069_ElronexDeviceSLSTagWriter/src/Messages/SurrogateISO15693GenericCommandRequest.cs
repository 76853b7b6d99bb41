/*
 * Writes the request as a flags byte, a command byte, a length byte, the data, and a trailing
 * 0xFF; reading is a no-op.
 */
using System.IO;

namespace Elronex.Device.SLS.TagWriter.Messages
{
    [TWN4MessageAttribute(13, 0)]
    internal class SurrogateISO15693GenericCommandRequest : TWN4MessageSurrogate<ISO15693GenericCommandRequest>
    {
        public override void WriteToStream(ISO15693GenericCommandRequest messageData, Stream stream)
        {
            stream.WriteByte((byte)messageData.flags);
            stream.WriteByte((byte)messageData.command);
            // The length is cast to one byte, so the data must not exceed 255 bytes; 300 bytes
            // would write a length of 44.
            stream.WriteByte((byte)messageData.data.Length);
            stream.Write(messageData.data, 0, messageData.data.Length);
            stream.WriteByte((byte)0xFF);
        }

        public override void ReadFromStream(ISO15693GenericCommandRequest messageData, Stream stream)
        {
        }
    }
}
