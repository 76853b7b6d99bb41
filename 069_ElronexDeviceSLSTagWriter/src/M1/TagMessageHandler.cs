/*
 * Converts an M1 message, one type byte plus content, to and from a block-organized tag payload,
 * with a CRC-16-CCITT over the content. ForTag sets type and content and builds TagPayload.
 * FromTag takes a raw payload, restores MessageType and MessageContent, and throws when the stored
 * checksum does not match. Both go through the protected constructor, so BlockSize is fixed before
 * any encoding or decoding.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Elronex.ErrorDetection;

namespace Elronex.Device.SLS.TagWriter.M1
{
    public class TagMessageHandler
    {
        public int BlockSize { get; private set; }

        public byte MessageType { get; private set; }

        public IEnumerable<byte> MessageContent { get; private set; }

        public IEnumerable<byte> TagPayload { get; private set; }

        private readonly Crc16Ccitt _crc = new Crc16Ccitt(0xFF);

        protected TagMessageHandler(int blockSize)
        {
            BlockSize = blockSize;
        }

        public static TagMessageHandler ForTag(byte messageType, IEnumerable<byte> content, int blockSize)
        {
            var tagMessageHandler = new TagMessageHandler(blockSize)
            {
                MessageType = messageType,
                MessageContent = content
            };

            tagMessageHandler.CreateTagPayload();

            return tagMessageHandler;
        }

        public static TagMessageHandler FromTag(IEnumerable<byte> tagPayload, int blockSize)
        {
            var tagMessageHandler = new TagMessageHandler(blockSize)
            {
                TagPayload = tagPayload
            };

            tagMessageHandler.ParseTagPayload();

            return tagMessageHandler;
        }

        private void CreateTagPayload()
        {
            var payload = new List<byte>();

            payload.Add(MessageType);

            // The length byte counts the content plus the two CRC bytes, so 3 content bytes give
            // 5; the cast keeps only the low eight bits.
            payload.Add((byte)(MessageContent.Count() + 2));

            var crc = _crc.ComputeChecksum(MessageContent.ToArray());

            // The CRC goes high byte first, and ParseTagPayload rebuilds it in the same order.
            payload.Add((byte)((crc >> 8) & 0xFF));
            payload.Add((byte)(crc & 0xFF));

            payload.AddRange(MessageContent);

            // Pads with zeros to a whole block; BlockSize must be positive or the modulo throws
            // DivideByZeroException.
            while ((payload.Count % BlockSize) != 0)
            {
                payload.Add(0x00);
            }

            // Then appends one full zero block. With BlockSize 4 and 3 content bytes: 4 header
            // bytes + 3 = 7, padded to 8, plus 4 = 12 bytes.
            for (int i = 0; i < BlockSize; i++)
            {
                payload.Add(0x00);
            }

            var blocks = new List<byte>();

            // Reverses the byte order inside each block, so the 12 bytes become three reversed
            // 4-byte blocks; ParseTagPayload reverses them back.
            for (int i = 0; (BlockSize * i) < payload.Count; i++)
            {
                blocks.AddRange(payload.Skip(BlockSize * i).Take(BlockSize).Reverse());
            }

            TagPayload = blocks;
        }

        private void ParseTagPayload()
        {
            var payload = new List<byte>();

            for (int i = 0; (BlockSize * i) < TagPayload.Count(); i++)
            {                                                                   
                payload.AddRange(TagPayload.Skip(BlockSize * i).Take(BlockSize).Reverse());
            }

            // First throws InvalidOperationException on an empty payload.
            MessageType = payload.First();

            var length = payload.Skip(1).First();

            var crcMessage = (ushort)((payload.Skip(2).First() << 8) + (payload.Skip(3).First()));

            // Content starts after the four header bytes; subtracting 2 removes the CRC bytes from
            // the count, so trailing padding is ignored.
            MessageContent = payload.Skip(4).Take(length - 2);

            var crc = _crc.ComputeChecksum(MessageContent.ToArray());

            if (crcMessage != crc)
            {
                throw new InvalidOperationException("Invalid crc for message");
            }
        }
    }
}
