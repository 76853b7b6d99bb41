/*
 * Builds outgoing frames: an 11-byte big-endian header followed by the serialized message body.
 * PackEmptyFrame and PackFrame differ only in whether a body is present.
 */
namespace M1.Domain
{
    using ELRONEX;
    using Elronex.Serialization;
    using VarintEncodingBase;

    /// <summary>
    /// Field order and sizes, 4+2+1+2+2 = 11 bytes, give the wire header: preamble, overall length,
    /// ReST byte, message length, message type.
    /// </summary>
    public struct Header
    {
        public uint Preamble;
        public ushort Length;
        public byte Rest;
        public ushort MLength;
        public ushort MType;
    }

    public class MessageHelper
    {
        public byte[] PackEmptyFrame(ushort typeId, IOLinkRestType rest)
        {
            var protoBuf = new byte[0];
            // The preamble constant's big-endian bytes are A1 A2 A3 A4, the sequence
            // M1P2PStateMachine waits for. Length counts the ReST byte, message length and type
            // (5) plus the body; MLength counts the type plus the body.
            var header = new Header
            {
                Preamble = 2711790500,
                Length = (ushort) (protoBuf.Length + 5),
                Rest = (byte) rest,
                MLength = (ushort) (protoBuf.Length + 2),
                MType = typeId
            };

            var msgBuf = new byte[11 + protoBuf.Length];

            var headerBytes = new PackedStructMarshaler<Header>().Serialize(header, ByteOrder.BigEndian);
            System.Buffer.BlockCopy(headerBytes, 0, msgBuf, 0, headerBytes.Length);
            System.Buffer.BlockCopy(protoBuf, 0, msgBuf, 11, protoBuf.Length);

            return msgBuf;
        }

        public byte[] PackFrame<T>(T protoBuffer, ushort typeId, IOLinkRestType rest) where T : Message
        {
            var protoBuf = protoBuffer.GetBytes();
            // Example: a 10-byte body gives Length 15, MLength 12 and a 21-byte frame.
            var header = new Header
            {
                Preamble = 2711790500,
                Length = (ushort) (protoBuf.Length + 5),
                Rest = (byte) rest,
                MLength = (ushort) (protoBuf.Length + 2),
                MType = typeId
            };

            var msgBuf = new byte[11 + protoBuf.Length];

            var headerBytes = new PackedStructMarshaler<Header>().Serialize(header, ByteOrder.BigEndian);
            System.Buffer.BlockCopy(headerBytes, 0, msgBuf, 0, headerBytes.Length);
            // The body starts right after the header, at offset 11.
            System.Buffer.BlockCopy(protoBuf, 0, msgBuf, 11, protoBuf.Length);

            return msgBuf;
        }
    }
}
