/*
 * Always writes exactly 5 bytes: the page byte, then at most 4 data bytes, padded with zeros. Two
 * data bytes give page, d0, d1, 0, 0. Null data gives the page and four zeros. Six bytes keep only
 * the first four.
 */
using System;
using System.IO;

namespace Elronex.Device.SLS.TagWriter.Messages
{
    [TWN4MessageAttribute(0x20, 0x01)]
    internal class SurrogateNTAGWriteRequest : TWN4MessageSurrogate<NTAGWrite>
    {
        public override void WriteToStream(NTAGWrite messageData, Stream stream)
        {
            var dataLength = messageData.data == null ? 0 : messageData.data.Length;

            stream.WriteByte((byte)messageData.page);
            if (dataLength > 0)
            {
                stream.Write(messageData.data, 0, Math.Min(4, dataLength));
            }
            for (var i = dataLength; i < 4; i++)
            {
                stream.WriteByte(0x00);
            }
        }

        public override void ReadFromStream(NTAGWrite messageData, Stream stream)
        {
        }
    }
}
