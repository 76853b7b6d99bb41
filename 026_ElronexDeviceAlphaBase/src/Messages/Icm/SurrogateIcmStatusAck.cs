/*
 * Encodes the acknowledgement sent to the ICM as the inherited header, one message id byte and the
 * slave_ack bytes. It decodes that message with exactly three ack bytes.
 */
using System;
using System.IO;
using Elronex.Device.AlphaBase.Messages.Icm;

namespace Elronex.Device.AlphaBase.Messages.Icm
{
    [IcmMessageToIcm(IcmMessageCommand.Ack)]
    internal class SurrogateIcmStatusAck : IcmMessageSurrogate<IcmStatusAck>
    {
        public SurrogateIcmStatusAck(IChecksum checksum) : base(checksum)
        {
        }
        
        public override void WriteToStream(IcmStatusAck messageData, Stream stream)
        {
            // handle header
            base.WriteToStream(messageData, stream);

            // handle message
            stream.WriteByte((Byte) messageData.message_id);

            // slave_ack is written at whatever length it has, and null or empty sends only the id.
            // The reader, though, always expects three bytes.
            if (messageData.slave_ack != null && messageData.slave_ack.Length > 0)
            {
                stream.Write(messageData.slave_ack, 0, messageData.slave_ack.Length);
            }
        }

        public override void ReadFromStream(IcmStatusAck messageData, Stream stream)
        {
            // handle header
            base.ReadFromStream(messageData, stream);

            // handle message
            messageData.message_id = stream.ReadByte();

            // A fresh three-byte buffer becomes slave_ack directly, so each read yields its own
            // array.
            var buffer = new byte[3];
            var length = stream.Read(buffer, 0, buffer.Length);
            if (length != buffer.Length)
            {
                Logger.Fatal("Error reading slave_ack. [Expected length: {0} bytes / Length read: {1} bytes", buffer.Length, length);
            }
            
            messageData.slave_ack = buffer;
            
        }
    }
}
