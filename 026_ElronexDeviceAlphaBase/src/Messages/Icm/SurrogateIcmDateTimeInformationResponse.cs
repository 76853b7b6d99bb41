/*
 * Encodes the reply to a date/time information request as the inherited header followed by exactly
 * three payload bytes. It decodes those bytes back into block_icm and minutes.
 */
using System;
using System.IO;
using System.Linq;
using Elronex.Device.AlphaBase.Messages.Icm;

namespace Elronex.Device.AlphaBase.Messages.Icm
{
    [IcmMessageToIcm(IcmMessageCommand.DateTimeInformationResponse)]
    internal class SurrogateIcmDateTimeInformationResponse : IcmMessageSurrogate<IcmDateTimeInformationResponse>
    {
        public SurrogateIcmDateTimeInformationResponse(IChecksum checksum) : base(checksum)
       {
        }

        public override void WriteToStream(IcmDateTimeInformationResponse messageData, Stream stream)
        {
            // handle header
            base.WriteToStream(messageData, stream);

            // Three 0xFF bytes mark a blocked ICM. Otherwise minutes is taken in BitConverter
            // order, which is least significant byte first on a little-endian host.
            var payload = messageData.block_icm ? new byte[] {255, 255, 255} : BitConverter.GetBytes(messageData.minutes);

            if (payload.Length > 3)
            {
                // Keeps the three low-order bytes on a little-endian host: 90 minutes gives 5A 00
                // 00 00 and is sent as 5A 00 00.
                payload = payload.Take(3).ToArray();
            }
            
            stream.Write(payload, 0, payload.Length);
            // Pads with zeros so the payload is always three bytes long.
            for (var x = 0; x < 3 - payload.Length; x++)
            {
                stream.WriteByte(0);
            }
        }

        public override void ReadFromStream(IcmDateTimeInformationResponse messageData, Stream stream)
        {
            // handle header
            base.ReadFromStream(messageData, stream);

            // handle message
            var buffer = new byte[4];
            // Only three bytes are read, and the fourth buffer byte stays zero, so ToInt32 yields
            // a value from 0 to 16777215.
            var length = stream.Read(buffer, 0, 3);
            if (length != 3)
            {
                Logger.Fatal("Error reading data. [Expected length: 3 bytes / Length read: {0} bytes", length);
            }

            // An all-0xFF payload means blocked, and minutes is then set to 0 instead of being
            // decoded.
            if (buffer[0] == buffer[1] && buffer[1] == buffer[2] && buffer[2] == 255)
            {
                messageData.block_icm = true;
                messageData.minutes = 0;
            }
            else
            {
                messageData.block_icm = false;
                messageData.minutes = BitConverter.ToInt32(buffer, 0);
            }
        }
    }
}
