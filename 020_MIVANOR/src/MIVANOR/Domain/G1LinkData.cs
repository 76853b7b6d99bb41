/*
 * Interprets a received frame. It has a 6-byte header whose bytes 4 and 5 hold the big-endian
 * count of bytes after the header, a REST-type byte at index 6, and one message from index 7 whose
 * first two bytes are its big-endian length. MessageList copies that message out as a LinkMessage,
 * and Valid checks the frame against these rules.
 */
using System;
using System.Collections.Generic;
using Elronex.Domain;
using ELRONEX;

namespace MIVANOR.Domain
{
    public class G1LinkData : ILinkData
    {
        private const int FrameHeaderSize = 6;
        private const int MessageHeaderSize = 2;
        private const int ReSTIndex = FrameHeaderSize;
        private const int MessageStart = FrameHeaderSize + 1;
        private const int OverallLengthStartIndex = 4;
        private const int MaxFrameSizeAllowed = 1024;

        public G1LinkData(byte[] data)
        {
            Data = data;
        }

        public byte[] Data { get; }

        public IOLinkRestType RestType => (IOLinkRestType) Data[ReSTIndex];

        public IEnumerable<LinkMessage> MessageList()
        {
            // Copies the message's length value plus its two length bytes, clipped to what the
            // frame holds. For example, a 13-byte frame with message length 4 copies 6 bytes from
            // index 7.
            var available = Data.Length > MessageStart ? Data.Length - MessageStart : 0;
            ushort length = 0;
            if (available >= MessageHeaderSize)
            {
                length = Data[MessageStart + MessageHeaderSize - 1];
                length += (ushort) (Data[MessageStart + MessageHeaderSize - 2] << 8);
                length += MessageHeaderSize;
            }

            //                                  /------Message Header-----/  /-----Payload------/
            var data = new byte[Math.Min(length, available)]; // Message Header is inside Message Payload
            try
            {
                Buffer.BlockCopy(Data, MessageStart, data, 0, data.Length);
            }
            catch (Exception)
            {
            }
            var linkMessage = new LinkMessage(data);
            yield return linkMessage;
        }

        /// <summary>
        /// The minimum-length check runs first, so the later checks can read bytes 4 through 8
        /// without going out of range. For the 13-byte example, bytes 4 and 5 must hold 7, and 4 +
        /// 2 + 7 must equal 13.
        /// </summary>
        public bool Valid => Data != null && Data.Length >= MessageStart + MessageHeaderSize &&
                             OverallLengthInRange() && OverallLengthIsRight() && RestInRange() && OnlyOneMessage();

        internal bool OverallLengthIsRight()
        {
            ushort length = Data[OverallLengthStartIndex + 1];
            length += (ushort) (Data[OverallLengthStartIndex] << 8);
            length += FrameHeaderSize;
            return Data.Length == length;
        }

        internal bool RestInRange()
        {
            return Enum.IsDefined(typeof (IOLinkRestType), (int) Data[ReSTIndex]);
        }

        internal bool OverallLengthInRange()
        {
            // The limit of 1024 counts the 6 header bytes, so the length field may be at most
            // 1018.
            var length = (ushort) (Data[OverallLengthStartIndex + 1] + (ushort) (Data[OverallLengthStartIndex] << 8) +
                                   FrameHeaderSize);
            return length <= MaxFrameSizeAllowed;
        }

        internal bool OnlyOneMessage()
        {
            ushort messageLength = Data[MessageStart + MessageHeaderSize - 1];
            messageLength += (ushort) (Data[MessageStart + MessageHeaderSize - 2] << 8);
            return (ushort) (messageLength + MessageHeaderSize) + MessageStart == Data.Length;
        }
    }
}
