/*
 * Parses a byte message laid out as a big-endian 16-bit length, a big-endian 16-bit type code and
 * a payload, and reports whether the two agree. Valid needs both an exact length match and a
 * defined type.
 */
using System;
using ELRONEX;

namespace Elronex.Domain
{
    public class LinkMessage
    {
        public const int MessageHeaderSize = 2; // Size of just the Message Header itself.

        public LinkMessage(byte[] data)
        {
            // Inputs shorter than four bytes leave Length at 0 and MessageData null, so
            // LengthExact and Valid are false.
            FullMessage = data ?? new byte[0];
            if (FullMessage.Length >= 4)
            {
                Length = Serialization.BinaryConverter.ToUInt16(FullMessage, 0, Serialization.ByteOrder.BigEndian);
                UInt16 rawCode = Serialization.BinaryConverter.ToUInt16(FullMessage, 2, Serialization.ByteOrder.BigEndian);
                if (Enum.IsDefined(typeof (IOLinkMessageType), (Int32) rawCode))
                {
                    TypeId = (IOLinkMessageType) rawCode;
                }
                else
                {
                    // Unknown codes become the enum's zero value, so Known then depends on whether
                    // zero is a defined member.
                    TypeId = new IOLinkMessageType();
                }

                // The payload is clipped to both the declared length and the bytes present, and is
                // never negative. For example, bytes 00 05 00 07 plus three more give Length 5 and
                // a 3-byte payload.
                var payloadLength = Math.Max(0,
                    Math.Min(Length - MessageHeaderSize, FullMessage.Length - (MessageHeaderSize + MessageHeaderSize)));
                MessageData = new byte[payloadLength];
                Buffer.BlockCopy(FullMessage, MessageHeaderSize + MessageHeaderSize, MessageData, 0, payloadLength);
            }
        }

        public bool Valid => LengthExact() && Known;

        public bool LengthExact()
        {
            return MessageData != null && Length == MessageData.Length + 2; //  Valid: Length field, matches data length + 2 for message header
        }

        public UInt16 Length { get; set; }

        public IOLinkMessageType TypeId { get; set; }

        public byte[] MessageData { get; set; }

        public bool Known => Enum.IsDefined(typeof (IOLinkMessageType), TypeId);

        public byte[] FullMessage { get; }
    }
}
