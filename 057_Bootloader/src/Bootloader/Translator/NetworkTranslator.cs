/*
 * Decodes a reply frame into the wire structure that matches its command byte, using one
 * packed-struct deserializer per structure. Subclasses pass their layout's data and command
 * offsets. The data offset points at the ack byte, so each structure starts with the
 * acknowledgement and command echo fields.
 */
using System;
using Bootloader.WireTypes;
using Elronex.Serialization;

namespace Bootloader.Translator
{
    internal class NetworkTranslator : IspProtocol
    {
        private readonly PackedStructMarshaler<TargetVersion> _targetVersionDeserializer = new PackedStructMarshaler<TargetVersion>();
        private readonly PackedStructMarshaler<ApplicationVersion> _applicationVersionDeserializer = new PackedStructMarshaler<ApplicationVersion>();
        private readonly PackedStructMarshaler<ReplyCode> _replyCodeDeserializer = new PackedStructMarshaler<ReplyCode>();
        private readonly PackedStructMarshaler<CheckCode> _checkCodeDeserializer = new PackedStructMarshaler<CheckCode>();

        /// <summary>
        /// The command byte picks the structure: Wake gives TargetVersion, Info gives
        /// ApplicationVersion, Check gives CheckCode, and Erase, Write and End give ReplyCode. The
        /// result is boxed as object, so callers cast by command. Any other command byte throws
        /// ApplicationException.
        /// </summary>
        public object Translate(byte[] message, int dataIndex, int commandIndex, ByteOrder endianness)
        {
            // The byte is cast without a range check; undefined values reach the default case.
            IspCommand cmd = (IspCommand)message[commandIndex];
            object returnVal;
            switch (cmd)
            {
                case IspCommand.WakeCommand:
                    returnVal = _targetVersionDeserializer.Deserialize(message, dataIndex, endianness);
                    break;
                case IspCommand.InfoCommand:
                    returnVal = _applicationVersionDeserializer.Deserialize(message, dataIndex, endianness);
                    break;
                case IspCommand.EraseCommand:
                    returnVal = _replyCodeDeserializer.Deserialize(message, dataIndex, endianness);
                    break;
                case IspCommand.WriteCommand:
                    returnVal = _replyCodeDeserializer.Deserialize(message, dataIndex, endianness);
                    break;
                case IspCommand.CheckCommand:
                    returnVal = _checkCodeDeserializer.Deserialize(message, dataIndex, endianness);
                    break;
                case IspCommand.EndCommand:
                    returnVal = _replyCodeDeserializer.Deserialize(message, dataIndex, endianness);
                    break;
                default:
                    throw new ApplicationException("Translation Exception, unknown command");
            }
            return returnVal;
        }
    }
}
