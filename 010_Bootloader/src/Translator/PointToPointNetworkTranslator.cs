/*
 * Decodes a complete reply frame into a typed struct, choosing the struct from the command byte at
 * index 7 and reading it big-endian from index 6. Ids 0x13, 0x14 and 0x16 share the ReplyCode
 * decoder, 0x15 gives a CheckCode, and 0x11 and 0x12 give the two version structs.
 */
namespace Bootloader.Translator
{
    using System;
    using Elronex.Serialization;
    using WireTypes;

    public class PointToPointNetworkTranslator : ITranslator
    {
        /// <summary>
        /// Decoding starts one byte before the command field, so the command byte is among the
        /// bytes decoded rather than skipped.
        /// </summary>
        private const int DataStartIndex = 6;

        private const int CommandFieldIndex = 7;

        private readonly PackedStructMarshaler<TargetVersion> targetVersionDeserializer =
            new PackedStructMarshaler<TargetVersion>();

        private readonly PackedStructMarshaler<ApplicationVersion> applicationVersionDeserializer =
            new PackedStructMarshaler<ApplicationVersion>();

        private readonly PackedStructMarshaler<ReplyCode> replyCodeDeserializer =
            new PackedStructMarshaler<ReplyCode>();

        private readonly PackedStructMarshaler<CheckCode> checkCodeDeserializer =
            new PackedStructMarshaler<CheckCode>();

        /// <summary>
        /// A message shorter than 8 bytes throws IndexOutOfRangeException at the switch, and an id
        /// outside 0x11 to 0x16 throws ApplicationException. Multi-byte fields are big-endian, so
        /// the bytes 0x01 0x02 give 258.
        /// </summary>
        public object Translate(byte[] message)
        {
            switch (message[CommandFieldIndex])
            {
                case 0x11:
                    return this.targetVersionDeserializer.Deserialize(message, DataStartIndex, ByteOrder.BigEndian);

                case 0x12:
                    return this.applicationVersionDeserializer.Deserialize(message, DataStartIndex, ByteOrder.BigEndian);

                case 0x13:
                    return this.replyCodeDeserializer.Deserialize(message, DataStartIndex, ByteOrder.BigEndian);

                case 0x14:
                    return this.replyCodeDeserializer.Deserialize(message, DataStartIndex, ByteOrder.BigEndian);

                case 0x15:
                    return this.checkCodeDeserializer.Deserialize(message, DataStartIndex, ByteOrder.BigEndian);

                case 0x16:
                    return this.replyCodeDeserializer.Deserialize(message, DataStartIndex, ByteOrder.BigEndian);

                default:
                    throw new ApplicationException("Translation Exception");
            }
        }
    }
}
