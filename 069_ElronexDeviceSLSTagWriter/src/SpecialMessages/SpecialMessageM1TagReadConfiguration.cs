/*
 * Reads the same 64 blocks as the ISO15693 read. It joins their data without reversing it and
 * decodes the bytes as a tag message. The message type picks which protobuf payload is
 * deserialized: configuration, personnel, tally or CPS mode. Only the field for that type is
 * filled in. An unknown type or any decoding error gives a response with result false, not an
 * exception.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Elronex.Device.SLS.TagWriter.Messages;
using ProtoBuf;

namespace Elronex.Device.SLS.TagWriter.SpecialMessages
{
    [SpecialMessage(Request = typeof(M1TagConfigurationReadRequest), Response = typeof(M1TagConfigurationReadResponse))]
    class SpecialMessageM1TagReadConfiguration : SpecialMessageISO15693ReadBase
    {
        public SpecialMessageM1TagReadConfiguration(ITWN4Message message) : base(message)
        {

        }

        protected override object GetSpecificErrorResponse()
        {
            return new M1TagConfigurationReadResponse { result = false };
        }

        protected override object GetSpecificResponse(IEnumerable<ISO15693GenericCommandResponse> binaryResponses)
        {
            var data = binaryResponses.Where(x => x.data != null);
            // The first byte of each block is dropped. Unlike the plain ISO15693 read, the bytes
            // keep their order on the tag and are not reversed within blocks.
            return ParseTagContent(data.SelectMany(m => m.data.Skip(1)));
        }

        private M1TagConfigurationReadResponse ParseTagContent(IEnumerable<byte> content)
        {
            // The result starts as true, and only the catch block below turns it to false.
            var response = new M1TagConfigurationReadResponse { result = true };

            try
            {
                // The block size of 4 matches the 4-byte blocks that the base class reads.
                var okMessage = M1.TagMessageHandler.FromTag(content, 4);
                switch (okMessage.MessageType)
                {
                    case (byte)M1TagMessageType.Configuration:
                        Logger.Info($"Found message type on tag {M1TagMessageType.Configuration} (configuration tag)");

                        // Only the field for this type is set, and the other payload fields keep
                        // their defaults.
                        using (var serializationStream = new MemoryStream(okMessage.MessageContent.ToArray()))
                        {
                            response.configuration = ProtoBuf.Serializer.Deserialize<M1TagConfiguration>(serializationStream);
                        }
                        break;
                    case (byte)M1TagMessageType.Personnel:
                        Logger.Info($"Found message type on tag {M1TagMessageType.Personnel} (personnel tag)");

                        using (var serializationStream = new MemoryStream(okMessage.MessageContent.ToArray()))
                        {
                            response.personnel = ProtoBuf.Serializer.Deserialize<M1TagPersonnel>(serializationStream);
                        }
                        break;
                    case (byte)M1TagMessageType.Tally:
                        Logger.Info($"Found message type on tag {M1TagMessageType.Tally} (Tally tag)");

                        using (var serializationStream = new MemoryStream(okMessage.MessageContent.ToArray()))
                        {
                            response.tally = ProtoBuf.Serializer.Deserialize<M1TagTally>(serializationStream);
                        }
                        break;
                    case (byte)M1TagMessageType.CpsMode:
                        Logger.Info($"Found message type on tag {M1TagMessageType.CpsMode} (M1 CPS mode tag)");

                        using (var serializationStream = new MemoryStream(okMessage.MessageContent.ToArray()))
                        {
                            response.cpsMode = ProtoBuf.Serializer.Deserialize<TagCpsMode>(serializationStream);
                        }
                        break;
                    default:
                        Logger.Fatal($"Unknown message type on tag: {okMessage.MessageType}");
                        // The throw is caught below, so an unknown type ends up as result false
                        // with the error logged.
                        throw new KeyNotFoundException($"Unknown message type on tag: {okMessage.MessageType}");
                }
            }
            catch (Exception ex)
            {
                // The exception is logged twice, and the response is still returned, now with
                // result false. A payload whose deserialization threw is never assigned.
                Logger.Fatal(ex.Message, ex);
                Logger.ErrorException(ex.Message, ex);
                response.result = false;
            }

            return response;
        }
    }
}
