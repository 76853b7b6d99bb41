/*
 * Decodes search results from content that starts with the 0x00 prefix byte, which ReadFromStream
 * skips first.
 */
using System.IO;

namespace Elronex.Device.SLS.TagWriter.Messages
{
    [TWN4Message(new byte[] { 0x00 })]
    internal class SurrogateTWN4SearchTagResponse : TWN4MessageSurrogate<TWN4SearchTagResponse>
    {
        #region Implementation of MessageSurrogate<TWN4SearchTagResponse>

        public override void WriteToStream(TWN4SearchTagResponse messageData, Stream stream)
        {
        }

        public override void ReadFromStream(TWN4SearchTagResponse messageData, Stream stream)
        {
            stream.ReadByte();

            // Only a second byte of exactly 0x01 counts as found; otherwise the tag fields are
            // left unset.
            messageData.result = stream.ReadByte() == 0x01;

            if (messageData.result)
            {
                messageData.tag_type = stream.ReadByte();
                messageData.id_bit_count = stream.ReadByte();
                // A length byte sizes the id buffer; at end of stream ReadByte's -1 makes the
                // array size negative, and the allocation throws OverflowException.
                var buffer = new byte[stream.ReadByte()];
                stream.Read(buffer, 0, buffer.Length);
                messageData.id = buffer;
            }
        }

        #endregion
    }
}
