/*
 * Parses a system information reply. The first byte is skipped, then a result byte must equal 1.
 * After that comes a fixed layout: a flags byte, an 8-byte uid, single-byte fields and a 2-byte
 * block count.
 */
using System;
using System.IO;

namespace Elronex.Device.SLS.TagWriter.Messages
{
    [TWN4MessageAttribute(0x00)]
    internal class SurrogateISO15693GetSystemInformationResponse : TWN4MessageSurrogate<ISO15693GetSystemInformationResponse>
    {
        public override void WriteToStream(ISO15693GetSystemInformationResponse messageData, Stream stream)
        {            
        }

        public override void ReadFromStream(ISO15693GetSystemInformationResponse messageData, Stream stream)
        {
            stream.ReadByte();
            messageData.result = stream.ReadByte() == 1;
            if (messageData.result)
            {
                // Bits 0 to 3 set the four presence flags; 0x0B, for instance, marks dsfid, afi
                // and ic_reference present but not memory size.
                var isoInfoFlags = (byte)stream.ReadByte();
                messageData.dsfid_present = (isoInfoFlags & 0x01) == 0x01;
                messageData.afi_present = (isoInfoFlags & 0x02) == 0x02;
                messageData.vicc_memory_size_present = (isoInfoFlags & 0x04) == 0x04;
                messageData.ic_reference_present = (isoInfoFlags & 0x08) == 0x08;

                // Every field is read in a fixed order, whatever the presence flags say.
                var data = new byte[8];
                stream.Read(data, 0, data.Length);
                messageData.uid = data;
                messageData.dsfid = stream.ReadByte();
                messageData.afi = stream.ReadByte();
                messageData.block_size = stream.ReadByte();
                data = new byte[2];
                stream.Read(data, 0, data.Length);
                // BitConverter uses the host byte order; on little-endian hardware the bytes 1C 00
                // give 28 blocks.
                messageData.number_of_blocks = (int)BitConverter.ToInt16(data, 0);
                messageData.ic_reference = stream.ReadByte();
            }
        }
    }
}
