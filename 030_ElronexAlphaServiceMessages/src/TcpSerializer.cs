/*
 * Connects the message Serializer to the service bus TCP layer. Outgoing objects are wrapped in a
 * frame and encoded, and incoming frames are decoded into TcpMessageQueueItem objects.
 * ExtractNextMessage cuts one complete length-prefixed frame out of a receive buffer. Decoding
 * tries the registry first and falls back to the raw message when the payload type is unknown.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using NLog;
using Elronex.Library;
using Elronex.Library.Extensions;

namespace Elronex.AlphaService.Messages
{
    public class TcpSerializer : ServiceBus.ITcpSerializer
    {
        private static readonly Logger Logger = NLogManager.GetLogger(typeof(TcpSerializer));
        protected readonly ISerializer _serializer;

        public TcpSerializer() : this(Serializer.Instance)
        {

        }

        public TcpSerializer(ISerializer serializer)
        {
            _serializer = serializer;
        }

        public byte[] SerializeMessage(object message)
        {
            var rawMessage = message as RawMessage;
            // Any object other than a RawMessage gets a fresh Guid id and Guid.Empty as its
            // sender, which gives the frame the non-null Id and Sender it needs; TimestampUtc
            // stays at its default.
            var msg = rawMessage == null ? new Message<object> { Id = Guid.NewGuid().ToString(), Sender = Guid.Empty.ToString(), Payload = message } : null;

            return rawMessage == null ? _serializer.Serialize(msg) : _serializer.Serialize(rawMessage);
        }

        public ServiceBus.IMessageQueueItem DeserializeMessage(byte[] bytes)
        {
            var msg = _serializer.Deserialize(bytes);

            Logger.Trace($"Message deserialized: {msg}");

            object payload;
            // When the type is unregistered, the whole RawMessage becomes the queue item's
            // Message, so consumers may receive either a decoded payload or a RawMessage.
            if (_serializer.TryDeserializePayload(msg, out payload))
            {
                Logger.Trace($"Payload deserialized: {payload}");
            }
            else
            {
                Logger.Trace($"Unable to deserialize payload '{msg.MessageType}' -> keeping raw message");
                payload = msg;
            }

            return new TcpMessageQueueItem
            {
                Id = msg.Id,
                TimestampUtc = msg.TimestampUtc,
                Message = payload,
                SourceEndpoint = msg.Source,
                SenderEndpoint = msg.Sender,
                Priority = msg.Priority,
            };
        }

        public byte[] ExtractNextMessage(ref MemoryStream buffer, bool removeBytesRead)
        {
            // Guard Clauses
            if (buffer.Length == 0)
                return null;

            // Extract message length from beginning of the stream
            var fullMessageLength = _serializer.ReadLengthPrefix(buffer);
            // Zero also covers a prefix that cannot be read; by this point ReadLengthPrefix has
            // moved the position past the prefix bytes.
            if (fullMessageLength == 0)
                return null;

            // Compare actual buffer length with target message size which reveal if full message is available yet
            fullMessageLength += (int) buffer.Position;

            // Message not complete yet -> skip processing, ev. to refresh
            if (buffer.Length < fullMessageLength)
                return null;

            // Copy array elements to be extracted
            var bufferInHex = buffer.ToArray();
            // The returned bytes include the prefix, as Serializer.Deserialize expects. Example,
            // starting at position 0: a 120-byte body has a one-byte prefix, so Position is 1 and
            // 121 bytes are taken, and a 200-byte buffer keeps the other 79.
            var theMessage = bufferInHex.Take(fullMessageLength).ToArray();

            if (removeBytesRead)
            {
                // Replaces the caller's stream through ref with a new one holding only the
                // leftover bytes, rewound to 0 for the next call.
                buffer = new MemoryStream();
                var diff = bufferInHex.Length - fullMessageLength;

                if (diff > 0)
                {
                    buffer.Write(bufferInHex.Skip(fullMessageLength).ToArray(), 0, diff);
                    buffer.Flush();
                    buffer.Seek(0, SeekOrigin.Begin);
                }
            }

            return theMessage;
        }

        protected ICollection<Type> DeserializableTypes => _serializer.DeserializableMessageTypes;
    }
}
