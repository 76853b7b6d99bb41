/*
 * Decodes the reply to a set-tag-types request by skipping the first content byte, the 0x00
 * prefix. Success means the second byte is exactly 0x01, so -1 at end of stream reads as failure.
 */
using System.IO;

namespace Elronex.Device.SLS.TagWriter.Messages
{
    [TWN4Message(new byte[] { 0x00 })]
    internal class SurrogateTWN4SetTagTypesResponse : TWN4MessageSurrogate<TWN4SetTagTypesResponse>
    {
        #region Implementation of MessageSurrogate<TWN4SetTagTypesResponse>

        public override void WriteToStream(TWN4SetTagTypesResponse messageData, Stream stream)
        {
        }

        public override void ReadFromStream(TWN4SetTagTypesResponse messageData, System.IO.Stream stream)
        {
            stream.ReadByte();
            messageData.result = stream.ReadByte() == 0x01;
        }

        #endregion
    }
}
