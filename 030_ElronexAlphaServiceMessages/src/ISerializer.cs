/*
 * Contract for a protobuf-net serializer that keeps a set of registered IExtensible message types,
 * added or removed one type at a time or per assembly. Messages are serialized together with their
 * envelope, optionally using a length prefix style, and are deserialized back as IMessage with a
 * raw byte payload. DeserializePayload or TryDeserializePayload then turns that payload into an
 * object.
 */
namespace Elronex.AlphaService.Messages
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Reflection;
    using ProtoBuf;
    
    public interface ISerializer
    {
        int Count { get; }
        ICollection<Type> DeserializableMessageTypes { get; }

        void Add<T>()
            where T : IExtensible;

        void AppendProtoBufsFromAssembly(Assembly assembly);

        void Clear();

        bool Contains(Type protobufMessage);

        IMessage<byte[]> Deserialize(byte[] source);

        IMessage<byte[]> Deserialize(byte[] source, PrefixStyle prefixStyle);

        object Deserialize(Type targetType, byte[] source);

        T Deserialize<T>(byte[] source);

        object DeserializePayload(IMessage<byte[]> message);

        int ReadLengthPrefix(byte[] data);

        int ReadLengthPrefix(Stream data);

        void Remove<T>()
            where T : IExtensible;

        void RemoveProtoBufsFromAssembly(Assembly assembly);

        byte[] Serialize<TPayload>(IMessage<TPayload> message);
        
        byte[] Serialize<TPayload>(IMessage<TPayload> message, PrefixStyle prefixStyle);

        byte[] SerializePayload(Type dataType, object data);

        byte[] SerializePayloadWithPredefinedStyle<T>(T message);

        bool TryDeserializePayload(IMessage<byte[]> message, out object deserializedPayload);
    }
}
