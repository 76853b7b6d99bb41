using System;
using System.IO;
using Elronex.Library.Extensions;

namespace Elronex.Device.AlphaBase.Messages.Icm
{
    /// <summary>
    /// This is the inner message sended between RFI module and ICM and will be included into UpMessage.
    /// For further information see ICM manual in "AlphaBase Komponenten"
    /// </summary>
    abstract class IcmMessageSurrogate<TMessage> : AlphaBaseMessageSurrogate<TMessage> where TMessage : class
    {
        protected IcmMessageSurrogate(IChecksum checksum)
				: base(checksum)
        {
        }

        /// <summary>
        /// Writes two content bytes, which WriteContent then pads to MinContentLength.
        /// </summary>
        public override void WriteToStream(TMessage messageData, Stream stream)
        {
            // always trasferred 0
            stream.WriteByte((byte)0);

            // write command
            stream.WriteByte((byte)((IcmMessageAttribute)Attribute).Command);
        }

        /// <summary>
        /// For a relayed message, the first content byte is the VCN source. Otherwise the header
        /// VCN is used and the byte is skipped, which requires the message to implement
        /// IAlphaBaseMessageWithVcn.
        /// </summary>
        public override void ReadFromStream(TMessage messageData, Stream stream)
        {
            var icmMessage = (IAlphaBasePayloadMessage)messageData;
            if (icmMessage.is_relayed)
                icmMessage.vcn_source = stream.ReadByte();
            else
            {
                icmMessage.vcn_source = ((IAlphaBaseMessageWithVcn)icmMessage).vcn;
                stream.ReadByte();
            }
            // ICM command termination
            stream.ReadByte();
        }

        protected override void WriteMessageCommand(object messageData, Stream stream)
        {
            // write message command for ICM Up and Down messages
            stream.WriteByte(0x50);
        }

        /// <summary>
        /// A command byte of 0x52 marks the message as relayed, and any other value does not.
        /// </summary>
        protected override void ReadMessageCommand(object messageData, byte command)
        {
            ((IAlphaBasePayloadMessage)messageData).is_relayed = command == 0x52;
        }
    }
}
