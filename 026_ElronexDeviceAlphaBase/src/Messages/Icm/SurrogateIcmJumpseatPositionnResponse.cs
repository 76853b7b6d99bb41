/*
 * Encodes a team name after the inherited header as one marker byte plus up to 10 UTF-8 bytes. A
 * lone 255 means no name, and 0 precedes the name bytes.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using Elronex.Device.AlphaBase.Messages.Icm;

namespace Elronex.Device.AlphaBase.Messages.Icm
{
    [IcmMessageFromIcm(IcmMessageCommand.JumpseatPositionResponse)]
    internal class SurrogateIcmJumpseatPositionnResponse : IcmMessageSurrogate<IcmJumpseatPositionResponse>
    {
        
        /// <summary>
        /// Byte length of the team name field; the reader always expects exactly this many bytes
        /// after the marker.
        /// </summary>
        private const int MAX_LENGTH = 10;

        public SurrogateIcmJumpseatPositionnResponse(IChecksum checksum) : base(checksum)
        {
        }
        public override void WriteToStream(IcmJumpseatPositionResponse messageData, Stream stream)
        {
            // handle header
            base.WriteToStream(messageData, stream);

            // handle message
            if (String.IsNullOrEmpty(messageData.team_name))
            {
                stream.WriteByte(255);
                return;
            }
            
            // no nice encoding :(
            stream.WriteByte(0);
            // Truncation counts bytes, not characters, so a multi-byte character can be cut. Names
            // shorter than 10 bytes are written without padding.
            var payload = UTF8Encoding.UTF8.GetBytes(messageData.team_name).Take(MAX_LENGTH).ToArray();

            stream.Write(payload, 0, payload.Length);
        }

        public override void ReadFromStream(IcmJumpseatPositionResponse messageData, Stream stream)
        {
            // handle header
            base.ReadFromStream(messageData, stream);

            // handle message
            var firstchar = stream.ReadByte();
            // Any other marker value counts as a name being present, including -1 from ReadByte at
            // end of stream.
            if (firstchar == 255)
            {
                messageData.team_name = null;
                return;
            }

            var buffer = new byte[MAX_LENGTH];
            var length = stream.Read(buffer, 0, buffer.Length);
            if (length != buffer.Length)
            {
                Logger.Fatal("Error reading jumpseat position. [Expected data length: {0} bytes / Data length read: {1} bytes", buffer.Length, length);
            }

            // NUL bytes at either end are removed, so "A1" followed by 8 zero bytes becomes "A1".
            messageData.team_name = UTF8Encoding.UTF8.GetString(buffer, 0, buffer.Length).Trim('\0');
        }

    }
}
