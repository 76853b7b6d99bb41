namespace M1.Domain
{
    using System;
    using Elronex.Serialization;

    /// <summary>
    /// One message inside a frame: a 2-byte big-endian length, a 2-byte type id, then the payload.
    /// </summary>
    public class LinkMessage
    {
        public const int MessageHeaderSize = 2;

        public LinkMessage(byte[] data)
        {
            this.FullMessage = data ?? new byte[0];


            // Shorter input leaves Length at zero and MessageData null, so Valid and LengthExact
            // report it as not valid.
            if (this.FullMessage.Length >= 4)
            {
                this.Length = BinaryConverter.ToUInt16(this.FullMessage, 0, ByteOrder.BigEndian);
                var messageId = BinaryConverter.ToUInt16(this.FullMessage, 2, ByteOrder.BigEndian);
                if (Enum.IsDefined(typeof(ELRONEX.IOLinkMessageType), (int) messageId))
                {
                    this.TypeId = (ELRONEX.IOLinkMessageType) messageId;
                }
                else
                {
                    this.TypeId = default(ELRONEX.IOLinkMessageType); // 0: no message type has it, so Known is false
                }
                // The length field counts the type id, so the payload is Length - 2, clipped to
                // the bytes present and never negative. Example: Length 7 with 9 bytes in total
                // gives 5 payload bytes.
                var payloadLength = Math.Max(0, Math.Min(this.Length - 2, this.FullMessage.Length - 4));
                this.MessageData = new byte[payloadLength];
                Buffer.BlockCopy(this.FullMessage, 4, this.MessageData, 0, payloadLength);
            }
        }

        public bool Valid
        {
            get { return LengthExact() && Known; }
        }

            
        /// <summary>
        /// True only when the declared length matches what was actually copied, which means the
        /// input was not truncated.
        /// </summary>
        public bool LengthExact()
        {
            // Add 2 for the message type field in the length
            return this.MessageData != null && Length == this.MessageData.Length + MessageHeaderSize;
        }

        public byte[] FullMessage { get; }
        public ushort Length { get; set; }
        public ELRONEX.IOLinkMessageType TypeId { get; set; }
        public byte[] MessageData { get; set; }

        public bool Known
        {
            get { return Enum.IsDefined(typeof(ELRONEX.IOLinkMessageType), this.TypeId); }
        }
    }
}
