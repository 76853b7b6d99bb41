/*
 * Lays out radio module information as six bytes: a 24-bit serial ID with the most significant
 * byte first, firmware release and build through ToBcd/FromBcd, then the preferred base station ID
 * as a plain byte. Reading rebuilds each field in the same order.
 */
using Elronex.Library.Extensions;
using System;
using System.IO;

namespace Elronex.Device.TagWriter.Messages
{
    [AlphaScoutMessage(AlphaScoutMessageCommand.ResponseRadioModuleInformation, MinContentLength = 8)]
    internal class SurrogateAlphaScoutRadioModuleInformationResponse : AlphaScoutMessageSurrogate<AlphaScoutRadioModuleInformationResponse>
    {
        public override void WriteToStream(AlphaScoutRadioModuleInformationResponse messageData, Stream stream)
        {
            // On a little-endian machine, index 2 of GetBytes holds bits 16–23. Serial 0x123456
            // goes out as 0x12, 0x34, 0x56, and any higher byte is dropped.
            stream.WriteByte(BitConverter.GetBytes(messageData.radiomodule_serial_id)[2]);
            stream.WriteByte(BitConverter.GetBytes(messageData.radiomodule_serial_id)[1]);
            stream.WriteByte(BitConverter.GetBytes(messageData.radiomodule_serial_id)[0]);

            stream.WriteByte(((byte)messageData.radiomodule_firmware_release).ToBcd());
            stream.WriteByte(((byte)messageData.radiomodule_firmware_build).ToBcd());
            stream.WriteByte((byte)messageData.preferred_basestation_id);
        }

        public override void ReadFromStream(AlphaScoutRadioModuleInformationResponse messageData, Stream stream)
        {
            // C# evaluates these operands left to right, so the three reads consume the bytes in
            // wire order.
            messageData.radiomodule_serial_id = (stream.ReadByte() << 16) + (stream.ReadByte() << 8) + stream.ReadByte();
            messageData.radiomodule_firmware_release = ((byte)stream.ReadByte()).FromBcd();
            messageData.radiomodule_firmware_build = ((byte)stream.ReadByte()).FromBcd();
            messageData.preferred_basestation_id = (byte)stream.ReadByte();
        }
    }
}
