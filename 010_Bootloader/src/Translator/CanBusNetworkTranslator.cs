using System;
using global::Bootloader.WireTypes;
using Elronex.Serialization;
using Elronex.Logging;

namespace Bootloader.Translator
{
    /// <summary>
    /// This class resolves the data received from the bootloading, CAN bus into 
    /// logical messages that were received from the bootloadable unit.  This logical message is then
    /// sent back to the COmmunicationStream for eventual delivery to the Command object (on the presentation layer).
    /// </summary>
    public class CanBusNetworkTranslator : ITranslator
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
        /// CAN messages carry no addressing header in the payload, so data starts at byte 0 and the
        /// command id is at byte 1, overlapping the payload.
        /// </summary>
        private const int DataStartIndex = 0;
        private const int CommandFieldIndex = 1;

        /// <summary>
        /// Override to translate the data retrieved from the CAN transport and deserialize it.
        /// </summary>
        /// <param name="message">The logical message from the target</param>
        /// <returns>The deserializataion object</returns>
        public object Translate(byte[] message)
        {
            object obj;
            
            // A message shorter than 2 bytes throws IndexOutOfRangeException here, which the CAN
            // stream turns into a timeout.
            switch (message[CommandFieldIndex])
            {
                case ((byte)CommandId.GetTargetVersion):
                    obj = targetVersionDeserializer.Deserialize(message, DataStartIndex, ByteOrder.LittleEndian);
                    break;
                case ((byte)CommandId.GetApplicationVersion):
                    obj = applicationVersionDeserializer.Deserialize(message, DataStartIndex, ByteOrder.LittleEndian);
                    break;
                case ((byte)CommandId.StartApplication):
                    obj = replyCodeDeserializer.Deserialize(message, DataStartIndex, ByteOrder.LittleEndian);
                    break;
                case ((byte)CommandId.SetApplicationAddress):
                    obj = replyCodeDeserializer.Deserialize(message, DataStartIndex, ByteOrder.LittleEndian);
                    break;
                // A block write replies with a CheckCode; start, set-address and erase reply with
                // a ReplyCode.
                case ((byte)CommandId.WriteProgrammableMemoryBlock):
                    obj = checkCodeDeserializer.Deserialize(message, DataStartIndex, ByteOrder.LittleEndian);
                    break;
                case ((byte)CommandId.EraseProgrammableMemory):
                    obj = replyCodeDeserializer.Deserialize(message, DataStartIndex, ByteOrder.LittleEndian);
                    break;
                default:
                    // Unknown command ids have no reply layout and throw.
                    throw new ApplicationException("Translation Exception");
            }
            return obj;
        }
    }
}
