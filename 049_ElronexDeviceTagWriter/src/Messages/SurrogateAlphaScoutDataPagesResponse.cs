/*
 * Carries a block of data pages of variable length. Writing emits the bytes as given. Reading
 * takes everything before the last two bytes of the stream as data, then reads those two as a
 * big-endian CRC into datalog_crc. The checksum overrides only write two zero bytes or advance
 * past two bytes, so no checksum is computed or verified here.
 */
using System;
using System.IO;
using System.Linq;

namespace Elronex.Device.TagWriter.Messages
{
    [AlphaScoutMessage(AlphaScoutMessageCommand.ResponseDataPages, MinContentLength = 2)]
    internal class SurrogateAlphaScoutDataPagesResponse : AlphaScoutMessageSurrogate<AlphaScoutDataPagesResponse>
    {
        public override void WriteToStream(AlphaScoutDataPagesResponse messageData, Stream stream)
        {
            stream.Write(messageData.data, 0, messageData.data.Length);
        }

        public override void ReadFromStream(AlphaScoutDataPagesResponse messageData, Stream stream)
        {
            // The data length is what remains after the current position, minus the trailing two
            // bytes. At position 3 in a 13-byte stream, 8 bytes are read.
            int dataLength = (int)(stream.Length - stream.Position - 2);
            messageData.data = new byte[dataLength];
            var read = stream.Read(messageData.data, 0, dataLength);
            if (read != dataLength)
            {
                Logger.Fatal("Error reading message data. [Expected data length: {0} bytes / Data length read: {1} bytes", dataLength, read);
            }
            if (stream.Length > 2)
            {
                var crcBytes = new byte[2];
                stream.Seek(-2, SeekOrigin.End);
                read = stream.Read(crcBytes, 0, 2);
                if (read != 2)
                {
                    Logger.Fatal("Error reading crc. [Expected length: 2 bytes / Length read: {0} bytes", read);
                }
                // The bytes are reversed before BitConverter, so on a little-endian machine the
                // pair 0x12, 0x34 gives 0x1234.
                messageData.datalog_crc = BitConverter.ToUInt16(crcBytes.Reverse().ToArray(), 0);
            }
        }

        internal override void WriteChecksum(AlphaScoutDataPagesResponse messageData, Stream stream)
        {
            stream.WriteByte(0);
            stream.WriteByte(0);
        }

        internal override void ReadChecksum(AlphaScoutDataPagesResponse messageData, Stream stream)
        {
            stream.ReadByte();
            stream.ReadByte();
        }
    }
}
