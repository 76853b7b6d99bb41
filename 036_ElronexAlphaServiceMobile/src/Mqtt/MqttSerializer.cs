/*
 * Decides which messages travel over MQTT from the AwsMessageAttribute on their type, whose
 * MessageType becomes the topic name; serialization itself comes from TcpSerializer. The result
 * for each type and the list of receivable names are cached after first use.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Elronex.ServiceBus;
using Elronex.AlphaService.Messages;
using Elronex.Library.Extensions;

namespace Elronex.AlphaService.Mobile.Mqtt
{
    public class MqttSerializer : TcpSerializer, IMqttSerializer
    {
        private class SerializableClass
        {
            public bool IsSerializable { get; set; }
            public string MessageType { get; set; }
        }

        /// <summary>
        /// Keyed by runtime type and filled lazily by CanSerialize, which GetTopicName relies on.
        /// </summary>
        private readonly Dictionary<Type, SerializableClass> _knownClasses = new Dictionary<Type, SerializableClass>();

        private List<string> _deserializableTypes;

        public bool CanSerialize(object message)
        {
            var type = message.GetType();

            if (!_knownClasses.TryGetValue(type, out SerializableClass serializableClass))
            {
                serializableClass = new SerializableClass();

                // Types without the attribute are cached too, so the reflection runs once per type
                // either way.
                serializableClass.IsSerializable = message.GetType().HasAttribute(typeof(AwsMessageAttribute));
                if (serializableClass.IsSerializable)
                {
                    serializableClass.MessageType = message.GetType().GetAttribute<AwsMessageAttribute>().MessageType;
                }

                _knownClasses.Add(type, serializableClass);
            }

            return serializableClass.IsSerializable;
        }

        public string GetTopicName(object message)
        {
            // A message that cannot be serialized yields an empty topic. The CanSerialize call
            // also ensures that the dictionary entry read below exists.
            if (!CanSerialize(message)) return string.Empty;

            return _knownClasses[message.GetType()].MessageType;
        }

        public IEnumerable<string> GetDeserializableMessageNames()
        {
            if (_deserializableTypes == null)
            {
                // Built once on the first call; later changes to DeserializableTypes are not
                // reflected.
                _deserializableTypes = DeserializableTypes.Where(x => x.HasAttribute(typeof(AwsMessageAttribute))).Select(x => x.GetAttribute<AwsMessageAttribute>().MessageType).ToList();
            }

            return _deserializableTypes;
        }
    }
}
