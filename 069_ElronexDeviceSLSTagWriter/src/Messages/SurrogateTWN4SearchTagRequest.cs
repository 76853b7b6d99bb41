/*
 * Encodes a tag search as prefix 05 00 followed by max_id_bytes as one byte, three content bytes
 * in all; the cast keeps the low eight bits.
 */
using System.IO;

namespace Elronex.Device.SLS.TagWriter.Messages
{
    [TWN4Message(new byte[] { 0x05, 0x00 })]
    internal class SurrogateTWN4SearchTagRequest : TWN4MessageSurrogate<TWN4SearchTagRequest>
    {
        #region Implementation of MessageSurrogate<TWN4SearchTagRequest>

        public override void WriteToStream(TWN4SearchTagRequest messageData, Stream stream)
        {
            stream.WriteByte((byte)messageData.max_id_bytes);
        }

        public override void ReadFromStream(TWN4SearchTagRequest messageData, Stream stream)
        {
        }

        #endregion
    }
}
