/*
 * Reads one received frame laid out as a 4-byte preamble, a big-endian 2-byte length counting
 * every byte after the first 6, a ReST byte at offset 6, and a single message from offset 7: its
 * 2-byte length, 2-byte type and payload. Valid combines four header checks, and MessageList
 * slices the message out for LinkMessage to decode.
 */
namespace M1.Domain
{
    using System;
    using System.Collections.Generic;
    using ELRONEX;
    using Elronex.Serialization;

    public class M1LinkData : ILinkData
    {
        /// <summary>
        /// Preamble plus the overall length field; the overall length counts only the bytes after
        /// these.
        /// </summary>
        private const int FrameHeaderSize = 6;
        private const int MessageHeaderSize = 2;
        private const int ReSTIndex = 6;
        private const int MessageStart = 7;
        private const int OverallLengthStartIndex = 4;
        
        /// <summary>
        /// Largest whole frame, header included, that Valid accepts.
        /// </summary>
        private const int MaxFrameSizeAllowed = 1024;

        public M1LinkData(byte[] data)
        {
            this.Data = data;
        }

        public byte[] Data { get; private set; }

        public IOLinkRestType RestType
        {
            get { return (IOLinkRestType) Data[ReSTIndex]; }
        }

        /// <summary>
        /// Lazily yields a single LinkMessage built from offset 7: the message length field plus
        /// that many bytes. Example: a message length of 2 copies 4 bytes, holding the length and
        /// the type with no payload.
        /// </summary>
        public IEnumerable<LinkMessage> MessageList()
        {
            ushort messageLength = Data[MessageStart + 1];
            messageLength += (ushort) (Data[MessageStart] << 8);

            //add 2 for the 2 byte message length filed size
            messageLength += 2;

            var messageData = new byte[messageLength];
            try
            {
                Buffer.BlockCopy(Data, MessageStart, messageData, 0, messageLength);
            }
            catch (Exception)
            {
            }
             

            var message = new LinkMessage(messageData);

            yield return message;
        }

        public bool Valid
        {
            get
            {
                // The checks run in this order and stop at the first failure.
                return OverallLengthInRange() &&
                       OverallLengthIsRight() &&
                       RestInRange() &&
                       OnlyOneMessage();
            }
        }

        internal bool OverallLengthIsRight()
        {
            ushort overallLength = Data[OverallLengthStartIndex + 1];
            overallLength += (ushort) (Data[OverallLengthStartIndex] << 8);
            // Example: an empty-body frame declares 5 and must be exactly 11 bytes long.
            overallLength += FrameHeaderSize;
            return Data.Length == overallLength;
        }

        internal bool RestInRange()
        {
            return Enum.IsDefined(typeof (IOLinkRestType), (int) Data[ReSTIndex]);
        }

        internal bool OverallLengthInRange()
        {
            ushort overallLength = Data[OverallLengthStartIndex + 1];
            overallLength += (ushort)(Data[OverallLengthStartIndex] << 8);
            overallLength += FrameHeaderSize;
            return overallLength <= MaxFrameSizeAllowed;

        }

        internal bool OnlyOneMessage()
        {
            ushort messageLength = Data[MessageStart + 1];
            messageLength += (ushort) (Data[MessageStart] << 8);
            //add 2 for the 2 byte message length filed size
            messageLength += MessageHeaderSize;
            // Example: message length 2, plus 2, plus the 7-byte offset gives 11, so nothing may
            // follow the single message.
            return (messageLength + MessageStart) == Data.Length;
        }
    }
}
