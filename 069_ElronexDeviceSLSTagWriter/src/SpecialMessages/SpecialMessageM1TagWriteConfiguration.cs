/*
 * Serializes one payload from the request with protobuf and wraps it, together with its type byte,
 * into a tag message. The message is then split into blocks for the write base class.
 * Configuration takes priority, then personnel, tally and CPS mode, and only the first one that is
 * not null is written. The response is true unless an error was flagged.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Elronex.Device.SLS.TagWriter.Messages;
using ProtoBuf;

namespace Elronex.Device.SLS.TagWriter.SpecialMessages
{
    [SpecialMessage(Request = typeof(M1TagConfigurationWriteRequest), Response = typeof(M1TagConfigurationWriteResponse))]
    class SpecialMessageM1TagWriteConfiguration : SpecialMessageISO15693WriteBase
    {
        public SpecialMessageM1TagWriteConfiguration(ITWN4Message message) : base(message)
        {
        }
        
        protected override IEnumerable<byte[]> GetRawDataBlocks()
        {
            var request = OriginMessage as M1TagConfigurationWriteRequest;
            M1.TagMessageHandler tagMessage = null;
            // Uses the transponder's block size when that is known, and 4 otherwise.
            int blockSize = TransponderInfo != null ? TransponderInfo.BlockSize : 4;

            using (var stream = new MemoryStream())
            {
                // 0x00 stays in place only when none of the four payloads is set.
                byte messageType = 0x00;
                if (request.configuration != null)
                {
                    messageType = (byte)M1TagMessageType.Configuration;
                    ProtoBuf.Serializer.Serialize(stream, request.configuration);
                }
                else if(request.personnel != null)
                {
                    messageType = (byte)M1TagMessageType.Personnel;
                    ProtoBuf.Serializer.Serialize(stream, request.personnel);
                }
                else if (request.tally != null)
                {
                    messageType = (byte)M1TagMessageType.Tally;
                    ProtoBuf.Serializer.Serialize(stream, request.tally);
                }
                else if (request.cpsMode != null)
                {
                    messageType = (byte)M1TagMessageType.CpsMode;
                    ProtoBuf.Serializer.Serialize(stream, request.cpsMode);
                }

                if (messageType != 0x00)
                {
                    stream.Flush();
                    stream.Seek(0, SeekOrigin.Begin);
                    tagMessage = M1.TagMessageHandler.ForTag(messageType, stream.ToArray(), blockSize);
                }
            }

            // A request with none of the four payloads gives null here instead of a list of
            // blocks.
            if (tagMessage == null)
            {
                return null;
            }

            var payload = new List<byte>(tagMessage.TagPayload);
            // The blocks are cut at the handler's block size and keep their byte order, unlike the
            // reversed blocks of the plain ISO15693 write. This matches the read, which does not
            // reverse either.
            return GetBlocks(payload, tagMessage.BlockSize);
        }

        protected override object GetSpecificResponse()
        {
            return new M1TagConfigurationWriteResponse { result = !ErrorOccurred };
        }
    }
}
