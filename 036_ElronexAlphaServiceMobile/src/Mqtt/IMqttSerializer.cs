/*
 * Adds three things to the TCP serializer: whether a message goes over MQTT, its topic name, and
 * the message names it can receive.
 */
using System.Collections.Generic;
using Elronex.ServiceBus;

namespace Elronex.AlphaService.Mobile.Mqtt
{
    public interface IMqttSerializer : ITcpSerializer
    {
        bool CanSerialize(object message);

        string GetTopicName(object message);

        IEnumerable<string> GetDeserializableMessageNames();
    }
}
