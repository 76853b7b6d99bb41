/*
 * Writes the block number as two bytes followed by a trailing 0xFF; reading is a no-op.
 */
using System;
using System.IO;

namespace Elronex.Device.SLS.TagWriter.Messages
{
    [TWN4MessageAttribute(13, 5)]
    internal class SurrogateISO15693ReadSingleBlockRequest : TWN4MessageSurrogate<ISO15693ReadSingleBlockRequest>
    {
        public override void WriteToStream(ISO15693ReadSingleBlockRequest messageData, Stream stream)
        {
            // The cast keeps the low 16 bits and BitConverter uses host order, so block 5 is
            // written as 05 00 on little-endian hardware.
            var buffer = BitConverter.GetBytes((UInt16)messageData.block_number);
            stream.Write(buffer, 0, 2);
            stream.WriteByte((byte)0xFF);
        }

        public override void ReadFromStream(ISO15693ReadSingleBlockRequest messageData, Stream stream)
        {
        }
    }
}
