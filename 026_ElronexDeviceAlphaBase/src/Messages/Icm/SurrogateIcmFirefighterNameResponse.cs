/*
 * Encodes a firefighter name after the inherited header as one marker byte plus up to 17 UTF-8
 * bytes. A lone 255 means no name, and 0 precedes the name bytes.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using Elronex.Device.AlphaBase.Messages.Icm;

namespace Elronex.Device.AlphaBase.Messages.Icm
{
    [IcmMessageFromIcm(IcmMessageCommand.FirefighterNameResponse)]
    internal class SurrogateIcmFirefighterNameResponse : IcmMessageSurrogate<IcmFirefighterNameResponse>
    {
        
        /// <summary>
        /// Byte length of the name field; the reader always expects exactly this many bytes after
        /// the marker.
        /// </summary>
        private const int MAX_LENGTH = 17;

        public SurrogateIcmFirefighterNameResponse(IChecksum checksum) : base(checksum)
        {
        }

        public override void WriteToStream(IcmFirefighterNameResponse messageData, Stream stream)
        {
            // handle header
            base.WriteToStream(messageData, stream);

            // handle message
            if (String.IsNullOrEmpty(messageData.firefighter_name))
            {
                stream.WriteByte(255);
                return;
            }

            // no nice encoding :(
            stream.WriteByte(0);
            // Truncation counts bytes, not characters, so a multi-byte character can be cut. Names
            // shorter than 17 bytes are written without padding.
            var payload = UTF8Encoding.UTF8.GetBytes(messageData.firefighter_name).Take(MAX_LENGTH).ToArray();

            stream.Write(payload, 0, payload.Length);
        }

        public override void ReadFromStream(IcmFirefighterNameResponse messageData, Stream stream)
        {
            // handle header
            base.ReadFromStream(messageData, stream);

            // handle message
            var firstchar = stream.ReadByte();
            // Any other marker value counts as a name being present, including -1 from ReadByte at
            // end of stream.
            if (firstchar == 255)
            {
                messageData.firefighter_name = null;
                return;
            }

            var buffer = new byte[MAX_LENGTH];
            var length = stream.Read(buffer, 0, buffer.Length);
            if (length != buffer.Length)
            {
                Logger.Fatal("Error reading figherfighter name. [Expected data length: {0} bytes / Data length read: {1} bytes", buffer.Length, length);
            }

            // NUL bytes at either end are removed, so "Jo" followed by 15 zero bytes becomes "Jo".
            messageData.firefighter_name = UTF8Encoding.UTF8.GetString(buffer, 0, buffer.Length).Trim('\0');
        }
    }
}
