/*
 * Reads replies with prefix 0x00 into TWN4RawData, keeping the whole content including that
 * leading byte. The search-tag and set-tag-types responses declare the same prefix, so
 * ContainedInStream alone matches all three on the same bytes.
 */
using System.IO;

namespace Elronex.Device.SLS.TagWriter.Messages
{
    [TWN4Message(new byte[] { 0x00 })]
    internal class SurrogateTWN4ACK : TWN4MessageSurrogate<TWN4RawData>
    {
        #region Implementation of MessageSurrogate<TWN4RawData>

        public override void WriteToStream(TWN4RawData messageData, Stream stream)
        {
        }

        public override void ReadFromStream(TWN4RawData messageData, Stream stream)
        {
            var bytes = new byte[stream.Length];
            stream.Read(bytes, 0, bytes.Length);
            messageData.bytes = bytes;
        }

        #endregion
    }
}
