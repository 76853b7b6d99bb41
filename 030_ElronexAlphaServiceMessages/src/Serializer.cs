/*
 * Turns messages into length-prefixed protobuf frames and back, and keeps a registry that maps
 * each protobuf contract type to its full type name and back again. Serialize builds a
 * MessageFrame from the message's header fields, encodes the payload into frame.payload, then
 * writes the frame with a Base128 length prefix. Deserialize reverses that into a RawMessage whose
 * payload stays as bytes until DeserializePayload resolves its type from MessageType. Instance
 * registers this assembly's IExtensible classes before it is handed out, and one static lock
 * guards the protobuf-net calls of the frame and payload methods.
 */
using ProtoBuf;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using Elronex.AlphaService.Messages.Helper;
using Elronex.Library;
using Elronex.Library.Extensions;
using NLog;

namespace Elronex.AlphaService.Messages
{
    public class Serializer : ISerializer
    {
        #region Members

        private static volatile Serializer _instance;

        /// <summary>
        /// Base128, a varint of the body length, is used by the overloads that take no PrefixStyle
        /// and by both ReadLengthPrefix methods.
        /// </summary>
        private const PrefixStyle DefinedPrefixStyle = PrefixStyle.Base128;
        /// <summary>
        /// Two mirrored maps: type to FullName for writing, FullName to type for reading; Add and
        /// Remove keep them in step.
        /// </summary>
        private readonly IDictionary<Type, string> _serializationDictionary = new ConcurrentDictionary<Type, string>();
        private readonly IDictionary<string, Type> _deserializationDictionary = new ConcurrentDictionary<string, Type>();
        private static MethodInfo _protoBufSerializeMethod;

        private static MethodInfo ProtoBufSerializeMethod
        {
            get
            {
                if (_protoBufSerializeMethod == null)
                    _protoBufSerializeMethod = typeof(ProtoBuf.Serializer).GetMethods().First(info => info.Name.Equals("Serialize") && info.GetParameters()[0].ParameterType == typeof(Stream));

                return _protoBufSerializeMethod;
            }
        }

        #endregion

        #region Interface implementation

        public void Clear()
        {
            _serializationDictionary.Clear();
            _deserializationDictionary.Clear();
        }

        /// <summary>
        /// Registers each class that FindClassesWithInterface reports as implementing IExtensible;
        /// Add skips types that are already present.
        /// </summary>
        public void AppendProtoBufsFromAssembly(Assembly assembly)
        {
            foreach (var type in assembly.FindClassesWithInterface(typeof(IExtensible)))
                Add(type);
        }

        public void RemoveProtoBufsFromAssembly(Assembly assembly)
        {
            foreach (var type in assembly.FindClassesWithInterface(typeof(IExtensible)))
                Remove(type);
        }

        public void Add<T>() where T : IExtensible
        {
            Add(typeof(T));
        }

        public void Remove<T>() where T : IExtensible
        {
            Remove(typeof(T));
        }

        /// <summary>
        /// Reads the prefix at the stream's current position and leaves the position after it;
        /// returns 0 both when no prefix can be read and when the prefix encodes zero.
        /// </summary>
        public int ReadLengthPrefix(Stream data)
        {
            return ProtoBuf.Serializer.TryReadLengthPrefix(data, DefinedPrefixStyle, out var msgLength) ? msgLength : 0;
        }

        /// <summary>
        /// Reads from offset 0 of the array; the result counts only the body, not the prefix bytes.
        /// </summary>
        public int ReadLengthPrefix(byte[] data)
        {
            return ProtoBuf.Serializer.TryReadLengthPrefix(data, 0, data.Length, DefinedPrefixStyle, out var msgLength) ? msgLength : 0;
        }

        public byte[] Serialize<TPayload>(IMessage<TPayload> message)
        {
            return Serialize(message, DefinedPrefixStyle);
        }

        public byte[] Serialize<TPayload>(IMessage<TPayload> message, PrefixStyle prefixStyle)
        {
            var frame = CreateMessageFrame(message);
            return Serialize(frame, message.Payload, prefixStyle);
        }

        /// <summary>
        /// Writes the bare protobuf body with no length prefix, so the bytes can sit inside
        /// frame.payload; NonGeneric picks the contract from the runtime type of data.
        /// </summary>
        public byte[] SerializePayload(Type dataType, object data)
        {
            lock (_syncObj)
            {
                using (var ms = new MemoryStream())
                {
                    ProtoBuf.Serializer.NonGeneric.Serialize(ms, data);

                    ms.Flush();
                    ms.Seek(0, SeekOrigin.Begin);

                    return ms.ToArray();
                }
            }
        }

        /// <summary>
        /// Serializes a message directly with it's Type defined.
        /// It is EFFICIENT just if the contained message is known AND yo know what you doing!!!
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="message"></param>
        /// <returns></returns>
        public byte[] SerializePayloadWithPredefinedStyle<T>(T message)
        {
            // Unlike Serialize, this writes the value itself with the Base128 prefix and no
            // MessageFrame, so a reader must already know T to decode it.
            using (var ms = new MemoryStream())
            {
                ProtoBuf.Serializer.SerializeWithLengthPrefix(ms, message, DefinedPrefixStyle);

                ms.Flush();
                ms.Seek(0, SeekOrigin.Begin);

                return ms.ToArray();
            }
        }

        public T Deserialize<T>(byte[] source)
        {
            return (T)Deserialize(typeof(T), source);
        }

        public object Deserialize(Type targetType, byte[] source)
        {
            lock (_syncObj)
            {
                // The bytes must be a bare body without a prefix, as SerializePayload writes them.
                using (var ms = source.ToStream())
                {
                    return ProtoBuf.Serializer.NonGeneric.Deserialize(targetType, ms);
                }
            }
        }

        public IMessage<byte[]> Deserialize(byte[] source)
        {
            return Deserialize(source, DefinedPrefixStyle);
        }

        public IMessage<byte[]> Deserialize(byte[] source, PrefixStyle prefixStyle)
        {
            // Header strings travel as UTF-8 bytes. On decoding, source and receiver may be null
            // while id and sender are decoded directly, and any priority other than DEFAULT maps
            // to High.
            MessageFrame internalFrame;

            lock (_syncObj)
            {
                using (var ms = source.ToStream())
                {
                    // Expects the frame's own length prefix at the start of source and reads only
                    // as many bytes as that prefix states.
                    internalFrame = ProtoBuf.Serializer.DeserializeWithLengthPrefix<MessageFrame>(ms, prefixStyle);
                }
            }

            // Convert back to "normal" Message<byte[]> type
            return new RawMessage
            {
                Id = Encoding.UTF8.GetString(internalFrame.id, 0, internalFrame.id.Length),
                TimestampUtc = internalFrame.timestamp_utc.ToDateTime(),
                Source = internalFrame.source == null ? null : Encoding.UTF8.GetString(internalFrame.source, 0, internalFrame.source.Length),
                Sender = Encoding.UTF8.GetString(internalFrame.sender, 0, internalFrame.sender.Length),
                Receiver = internalFrame.receiver == null ? null : Encoding.UTF8.GetString(internalFrame.receiver, 0, internalFrame.receiver.Length),
                MessageType = internalFrame.message_type,
                Payload = internalFrame.payload,
                Priority = internalFrame.priority == MessageFrame.Priority.DEFAULT ? ServiceBus.Priority.Normal : ServiceBus.Priority.High,
            };
        }

        public object DeserializePayload(IMessage<byte[]> message)
        {
            // A null or empty payload becomes a new instance of the registered type, which matches
            // protobuf's zero-byte encoding of a message whose fields are all at default. A
            // MessageType missing from the registry makes the indexer throw KeyNotFoundException.
            return message.Payload == null || message.Payload.Length == 0 ? Activator.CreateInstance(_deserializationDictionary[message.MessageType]) : Deserialize(_deserializationDictionary[message.MessageType], message.Payload);
        }

        public bool TryDeserializePayload(IMessage<byte[]> message, out object deserializedPayload)
        {
            // The registry is checked first, so an unknown type returns false instead of throwing;
            // decoding errors inside DeserializePayload still propagate.
            if (!_deserializationDictionary.ContainsKey(message.MessageType))
            {
                deserializedPayload = null;
                return false;
            }

            deserializedPayload = DeserializePayload(message);
            return true;
        }

        public bool Contains(Type protobufMessage)
        {
            return _serializationDictionary.ContainsKey(protobufMessage);
        }

        public int Count => _serializationDictionary.Count();

        #endregion

        #region Membes

        public static ISerializer Instance
        {
            get
            {
                // The instance is created lazily under a lock and published only after its
                // types are registered.
                if (_instance == null)
                {
                    // The second null check inside the lock keeps two threads that both saw null
                    // from building two instances.
                    lock (_syncObj)
                    {
                        if (_instance == null)
                        {
                            var instance = new Serializer();
                            instance.AppendProtoBufsFromAssembly(typeof(Serializer).Assembly);
                            _instance = instance;
                        }
                    }
                }

                return _instance;
            }
        }

        #endregion

        #region Non-interface implementation

        /// <summary>
        /// An unregistered type, such as a payload class never passed to Add, fails with an
        /// exception whose message has the type appended.
        /// </summary>
        internal string GetMessageType(Type type)
        {
            try
            {
                return _serializationDictionary[type];
            }
            catch (Exception e)
            {
                throw new Exception($"{e.Message} : {type}", e);
            }
        }

        #endregion

        #region Private methods

        /// <summary>
        /// The key is the type's FullName. A repeated Add of the same type returns early, but a
        /// different type with the same FullName would make the second dictionary's Add throw.
        /// </summary>
        private void Add(Type protobufMessage)
        {
            if (_serializationDictionary.ContainsKey(protobufMessage))
                return;

            var key = protobufMessage.FullName;
            _serializationDictionary.Add(protobufMessage, key);
            _deserializationDictionary.Add(key, protobufMessage);
        }

        /// <summary>
        /// Removes both directions of the mapping under the same FullName key; types that were
        /// never added are ignored.
        /// </summary>
        private void Remove(Type protobufMessage)
        {
            if (!_serializationDictionary.ContainsKey(protobufMessage))
                return;

            var key = protobufMessage.FullName;
            _serializationDictionary.Remove(protobufMessage);
            _deserializationDictionary.Remove(key);
        }

        /// <summary>
        /// Creates a message frame by converting each message item
        /// to a UTF-8 byte array. Null values stay null.
        /// </summary>
        /// <typeparam name="TPayload"></typeparam>
        /// <param name="message"></param>
        /// <returns></returns>
        private MessageFrame CreateMessageFrame<TPayload>(IMessage<TPayload> message)
        {
            // Id and Sender must be set, since Encoding.UTF8.GetBytes throws on null, while
            // Receiver and Source may stay null. Priority.Normal becomes DEFAULT and every other
            // priority becomes HIGH.
            return new MessageFrame
            {
                id = Encoding.UTF8.GetBytes(message.Id),
                timestamp_utc = message.TimestampUtc.ToProtoBuf(),
                receiver = message.Receiver == null ? null : Encoding.UTF8.GetBytes(message.Receiver),
                source = message.Source == null ? null : Encoding.UTF8.GetBytes(message.Source),
                sender = Encoding.UTF8.GetBytes(message.Sender),
                message_type = GetMessageType(message),
                priority = message.Priority == ServiceBus.Priority.Normal ? MessageFrame.Priority.DEFAULT : MessageFrame.Priority.HIGH,
            };
        }

        private byte[] Serialize<TPayload>(MessageFrame frame, TPayload payload, PrefixStyle prefixStyle)
        {
            // Three payload cases: a byte array is taken as already encoded and passed through
            // BlockCopy, a stream is read in full from position 0, and any other object is
            // protobuf-encoded by SerializePayload. A null payload leaves frame.payload unset.
            if (payload != null)
                if (payload is byte[])
                    frame.payload = (payload as byte[]).BlockCopy();
                else if (payload is Stream)
                {
                    using (var ms = new MemoryStream())
                    {
                        // The buffer is sized from the stream's Length and the stream is rewound
                        // first, so the stream must be seekable; a short read is logged with the
                        // expected and actual byte counts.
                        var serializeMe = new byte[(payload as Stream).Length];
                        (payload as Stream).Flush();
                        (payload as Stream).Seek(0, SeekOrigin.Begin);
                        var read = (payload as Stream).Read(serializeMe, 0, serializeMe.Length);
                        if (read != serializeMe.Length)
                            Logger.Fatal("Error serializing frame '{0}'. [Expected payload size: {1} bytes / Payload size read: {2} bytes",
                                      frame.message_type, serializeMe.Length, read);
                        ms.Write(serializeMe, 0, serializeMe.Length);
                        ms.Flush();
                        frame.payload = ms.ToArray();
                    }
                }
                else
                {
                    frame.payload = SerializePayload(payload.GetType(), payload);
                }

            // The frame, now holding the payload bytes, is written with the caller's prefix style
            // under the shared lock.
            lock (_syncObj)
            {
                using (var ms = new MemoryStream())
                {
                    ProtoBuf.Serializer.SerializeWithLengthPrefix(ms, frame, prefixStyle);

                    ms.Flush();
                    ms.Seek(0, SeekOrigin.Begin);

                    return ms.ToArray();
                }
            }
        }

        /// <summary>
        /// For a typed payload the frame type is the registered name of its runtime type. For a
        /// byte[] or default payload the message's own MessageType is used, which is how a
        /// RawMessage passes on the type name it recorded.
        /// </summary>
        private string GetMessageType<TPayload>(IMessage<TPayload> message)
        {
            return !Equals(message.Payload, default             (TPayload)) && !(message.Payload is byte[])
                ? GetMessageType(message.Payload.GetType())
                : message.MessageType;
        }

        #endregion

        public ICollection<Type> DeserializableMessageTypes => _deserializationDictionary.Values;

        private static readonly Logger Logger = NLogManager.GetLogger(typeof(Serializer));
        /// <summary>
        /// Static, so every Serializer instance shares this one lock for its protobuf-net calls and
        /// for creating Instance.
        /// </summary>
        private static readonly object _syncObj = new object();
    }
}
