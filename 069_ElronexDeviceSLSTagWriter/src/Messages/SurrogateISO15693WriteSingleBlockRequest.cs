/*
 * Writes the block number as two host-order bytes, then a one-byte length and the block data;
 * reading is a no-op.
 */
using System;
using System.IO;

namespace Elronex.Device.SLS.TagWriter.Messages
{
    [TWN4MessageAttribute(13, 7)]
    internal class SurrogateISO15693WriteSingleBlockRequest : TWN4MessageSurrogate<ISO15693WriteSingleBlockRequest>
    {
        public override void WriteToStream(ISO15693WriteSingleBlockRequest messageData, Stream stream)
        {
            var buffer = BitConverter.GetBytes((UInt16)messageData.block_number);
            stream.Write(buffer, 0, 2);
            // The length byte holds values up to 255 only, so block_data longer than that writes a
            // wrapped length.
            stream.WriteByte((byte)messageData.block_data.Length);
            stream.Write(messageData.block_data, 0, messageData.block_data.Length);            
        }

        public override void ReadFromStream(ISO15693WriteSingleBlockRequest messageData, Stream stream)
        {
        }
    }
}
