/*
 * Encodes the serial number and settings reply. After the inherited header come three 3-byte ids
 * sent high byte first, then ten single-byte fields, with the four version numbers in BCD.
 * ReadFromStream reads them in exactly the same order, so the write order defines the wire layout.
 */
using System;
using System.IO;
using Elronex.Device.AlphaBase.Messages.Icm;
using Elronex.Library.Extensions;

namespace Elronex.Device.AlphaBase.Messages.Icm
{
    [IcmMessageFromIcm(IcmMessageCommand.SerialNumberAndSettingsResponse)]
    internal class SurrogateIcmSerialNumberAndSettingsResponse : IcmMessageSurrogate<IcmSerialNumberAndSettingsResponse>
    {
        public SurrogateIcmSerialNumberAndSettingsResponse(IChecksum checksum) : base(checksum)
        {
        }
        
        public override void WriteToStream(IcmSerialNumberAndSettingsResponse messageData, Stream stream)
        {
            // handle header
            base.WriteToStream(messageData, stream);

            // handle message
            var buffer = BitConverter.GetBytes(messageData.icm_serial_number);
            // On a little-endian host GetBytes gives the least significant byte first. Indices 2,
            // 1, 0 therefore send the low 24 bits high byte first and drop the top byte, so
            // 0x0124E53E is sent as 24 E5 3E.
            stream.Write(new [] {buffer[2], buffer[1], buffer[0]}, 0, 3);

            buffer = BitConverter.GetBytes(messageData.paired_alphamitter_id);
            stream.Write(new [] {buffer[2], buffer[1], buffer[0]}, 0, 3);

            buffer = BitConverter.GetBytes(messageData.radiomodule_id);
            stream.Write(new [] {buffer[2], buffer[1], buffer[0]}, 0, 3);

            // The version fields are written as BCD here, matching ReadFromStream, which decodes
            // them with FromBcd.
            stream.WriteByte(((Byte)messageData.firmware_major).ToBcd());
            stream.WriteByte(((Byte)messageData.firmware_minor).ToBcd());
            // The plain fields are cast to one byte, so values above 255 keep only their low eight
            // bits.
            stream.WriteByte((Byte)messageData.preferred_basestation_id);
            stream.WriteByte((Byte)messageData.minutes_breathing);
            stream.WriteByte(((Byte)messageData.software_major).ToBcd());
            stream.WriteByte(((Byte)messageData.software_minor).ToBcd());
            stream.WriteByte((Byte)messageData.cylinder_type);
            stream.WriteByte((Byte)messageData.available_tag_data);
            stream.WriteByte((Byte)messageData.device_type);
            stream.WriteByte((Byte)messageData.device_features);
        }

        public override void ReadFromStream(IcmSerialNumberAndSettingsResponse messageData, Stream stream)
        {
            // handle header
            base.ReadFromStream(messageData, stream);

            // handle message
            var buffer = new byte[9];
            // The three ids are read together as nine bytes before the single-byte fields.
            var length = stream.Read(buffer, 0, buffer.Length);
            if (length != buffer.Length)
            {
                Logger.Fatal("Error reading serial number. [Expected data length: {0} bytes / Data length read: {1} bytes", buffer.Length, length);
            }

            // Each id is rebuilt in reverse with a zero top byte, giving 0 to 16777215; 24 E5 3E
            // reads back as 0x24E53E.
            messageData.icm_serial_number = BitConverter.ToInt32(new[] {buffer[2], buffer[1], buffer[0], (Byte) 0}, 0);
            messageData.paired_alphamitter_id = BitConverter.ToInt32(new[] {buffer[5], buffer[4], buffer[3], (Byte) 0}, 0);
            messageData.radiomodule_id = BitConverter.ToInt32(new[] {buffer[8], buffer[7], buffer[6], (Byte) 0}, 0);
            messageData.firmware_major = (Int32)((Byte) stream.ReadByte()).FromBcd();
            messageData.firmware_minor = (Int32)((Byte) stream.ReadByte()).FromBcd();
            // ReadByte returns -1 at end of stream, and these int fields take that value
            // unchanged.
            messageData.preferred_basestation_id = stream.ReadByte();
            messageData.minutes_breathing = stream.ReadByte();
            messageData.software_major = (Int32)((Byte)stream.ReadByte()).FromBcd();
            messageData.software_minor = (Int32)((Byte)stream.ReadByte()).FromBcd();
            // The enum fields take the raw byte without any check that it is a defined member.
            messageData.cylinder_type = (IcmSerialNumberAndSettingsResponse.cylinder_pressure) stream.ReadByte();
            messageData.available_tag_data = (IcmSerialNumberAndSettingsResponse.tag_data_type) stream.ReadByte();
            messageData.device_type = (IcmSerialNumberAndSettingsResponse.icm_device_type) stream.ReadByte();
            messageData.device_features = stream.ReadByte();
        }
    }
}
