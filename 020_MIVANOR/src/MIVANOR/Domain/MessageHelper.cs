/*
 * Builds outgoing frames in the layout the stream parser reads. Each frame is an 11-byte
 * big-endian header followed by the payload. The header holds the preamble A1A2A3A4, the outer
 * length, the rest byte, the inner length and the message type. The payload is empty for
 * PackEmptyFrame and holds the message's own bytes for PackFrame.
 */
using System;
using ELRONEX;
using Elronex.Serialization;
using VarintEncodingBase;

namespace MIVANOR.Domain
{
    public class MessageHelper
    {
        public byte[] PackEmptyFrame(ushort typeId, IOLinkRestType rest)
        {
            byte[] payload = new byte[0];

            // Length counts the rest byte, inner length, type and payload (1+2+2 plus the
            // payload), while MLength counts only the type and payload. For a 3-byte payload they
            // are 8 and 5, and the frame is 14 bytes.
            var header = new Header
            {
                Length = (ushort) (payload.Length + 5),
                Rest = (byte)rest,
                Preamble = 0xA1A2A3A4,
                MLength = (ushort)(payload.Length + 2),
                MType = typeId
            };

            // The 11 assumes the marshaled header is packed with no padding: 4+2+1+2+2 bytes.
            var frame = new byte[11 + payload.Length];

            var serialized = new PackedStructMarshaler<Header>().Serialize(header, ByteOrder.BigEndian);

            Buffer.BlockCopy(serialized, 0, frame, 0, serialized.Length);
            Buffer.BlockCopy(payload, 0, frame, 11, payload.Length);

            return frame;
        }

        public byte[] PackFrame<T>(T protoBuffer, ushort typeId, IOLinkRestType rest) where T : Message
        {
            byte[] payload = protoBuffer.GetBytes();

            var header = new Header
            {
                Length = (ushort)(payload.Length + 5),
                Rest = (byte) rest,
                Preamble = 0xA1A2A3A4,
                MLength = (ushort)(payload.Length + 2),
                MType = typeId
            };

            var frame = new byte[11 + payload.Length];

            var serialized = new PackedStructMarshaler<Header>().Serialize(header, ByteOrder.BigEndian);
            
            Buffer.BlockCopy(serialized, 0, frame, 0, serialized.Length);
            Buffer.BlockCopy(payload, 0, frame, 11, payload.Length);

            return frame;
        }
    }
}
