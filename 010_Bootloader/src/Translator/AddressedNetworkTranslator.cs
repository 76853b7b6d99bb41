using System;
using global::Bootloader.WireTypes;
using Elronex.Serialization;
using Elronex.Logging;

namespace Bootloader.Translator
{
    /// <summary>
    /// This class resolves the data received from the HID bootloading, addressed network into 
    /// logical messages that were received from the bootloadable unit.  This logical message is then
    /// sent back to the COmmunicationStream for eventual delivery to the Command object (on the presentation layer).
    /// </summary>
    public class AddressedNetworkTranslator : ITranslator
    {
        /// <summary>
        /// The PackedMarshaler classes take take an array of bytes and deserializes the data into a logical
        /// object which are used to pass to the Command object.
        /// </summary>
        private readonly PackedStructMarshaler<TargetVersion> targetVersionDeserializer = new PackedStructMarshaler<TargetVersion>();
        private readonly PackedStructMarshaler<ApplicationVersion> applicationVersionDeserializer = new PackedStructMarshaler<ApplicationVersion>();
        private readonly PackedStructMarshaler<ReplyCode> replyCodeDeserializer = new PackedStructMarshaler<ReplyCode>();
        private readonly PackedStructMarshaler<CheckCode> checkCodeDeserializer = new PackedStructMarshaler<CheckCode>();

        /// <summary>
        /// Reply payload starts at byte 10 and the echoed command id sits at byte 11, so both lie
        /// inside the addressed frame header area.
        /// </summary>
        private const int DataStartIndex = 10;
        private const int CommandFieldIndex = 11;

        #region ITranslator Members
        /// <summary>
        /// Deserializes the received logical message into an object (so it can be returned to the Communication
        ///   Stream.
        /// </summary>
        /// <param name="message">Logical message to deserialize</param>
        /// <returns>The deserialized data, as an object</returns>
        /// <remarks>
        ///   Which Marshaler is used is determined by the byte of the message at CommandFieldIndex which contains the command (which came
        ///   over the network).
        /// </remarks>
        public object Translate(byte[] message)
        {
            object obj;
            // Picks the reply layout from the echoed command id; a message shorter than 12 bytes
            // throws IndexOutOfRangeException here.
            switch (message[CommandFieldIndex])
            {
                 // Every payload is deserialized from DataStartIndex as little-endian.
                 case ((byte)CommandId.GetTargetVersion):
                    obj = targetVersionDeserializer.Deserialize(message, DataStartIndex, ByteOrder.LittleEndian);
                    break;
                case ((byte)CommandId.GetApplicationVersion):
                    obj = applicationVersionDeserializer.Deserialize(message, DataStartIndex, ByteOrder.LittleEndian);
                    break;
                // Start, set-address and erase all reply with a plain ReplyCode.
                case ((byte)CommandId.StartApplication):
                    obj = replyCodeDeserializer.Deserialize(message, DataStartIndex, ByteOrder.LittleEndian);
                    break;
                case ((byte)CommandId.SetApplicationAddress):
                    obj = replyCodeDeserializer.Deserialize(message, DataStartIndex, ByteOrder.LittleEndian);
                    break;
                // A block write replies with a CheckCode, not a ReplyCode.
                case ((byte)CommandId.WriteProgrammableMemoryBlock):
                    obj = checkCodeDeserializer.Deserialize(message, DataStartIndex, ByteOrder.LittleEndian);
                    break;
                case ((byte)CommandId.EraseProgrammableMemory):
                    obj = replyCodeDeserializer.Deserialize(message, DataStartIndex, ByteOrder.LittleEndian);
                    break;
                default:
                    // Any other command id has no known reply layout, so it throws.
                    throw new ApplicationException("Translation Exception");
            }
            return obj;
        }
        #endregion
    }
}
