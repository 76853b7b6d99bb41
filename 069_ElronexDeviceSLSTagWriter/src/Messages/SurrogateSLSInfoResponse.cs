/*
 * Decodes the 0x81 reply to the 0x01 info request from 25 content bytes: a protocol id, three
 * 4-character ASCII identifiers, bootloader and firmware versions, and a 4-byte serial number.
 */
using System;
using System.IO;
using System.Text;

namespace Elronex.Device.SLS.TagWriter.Messages
{
    [SLSMessage(0x81)]
    internal class SurrogateSLSInfoResponse : SLSMessageSurrogate<SLSInfoResponse>
    {
        #region Overrides of MessageSurrogate<SLSInfoResponse>

        public override void WriteToStream(SLSInfoResponse messageData, Stream stream)
        {
        }

        public override void ReadFromStream(SLSInfoResponse messageData, Stream stream)
        {
            // ReadByte yields -1 instead of a byte once the stream is exhausted.
            messageData.communication_protocol_id = stream.ReadByte();

            var data = new byte[4];
            stream.Read(data, 0, data.Length);
            messageData.product_id = Encoding.ASCII.GetString(data);

            // The 4-byte buffer is reused for the next two identifiers, and each read overwrites
            // the previous one.
            stream.Read(data, 0, data.Length);
            messageData.device_id = Encoding.ASCII.GetString(data);

            stream.Read(data, 0, data.Length);
            messageData.edition_id = Encoding.ASCII.GetString(data);

            // Each version is major and minor as single bytes, then a 2-byte build read as Int16
            // in BitConverter order.
            messageData.bootloader_version = new SLSInfoResponse.Version();
            messageData.bootloader_version.major = stream.ReadByte();
            messageData.bootloader_version.minor = stream.ReadByte();

            data = new byte[2];
            stream.Read(data, 0, data.Length);
            messageData.bootloader_version.build = BitConverter.ToInt16(data, 0);

            messageData.firmware_version = new SLSInfoResponse.Version();
            messageData.firmware_version.major = stream.ReadByte();
            messageData.firmware_version.minor = stream.ReadByte();

            stream.Read(data, 0, data.Length);
            messageData.firmware_version.build = BitConverter.ToInt16(data, 0);

            // A new array is allocated, so serial_number does not share the identifier buffer.
            data = new byte[4];
            stream.Read(data, 0, data.Length);
            messageData.serial_number = data;
        }

        #endregion
    }
}
