/*
 * Immutable carrier for one received MQTT publish: topic, payload bytes, duplicate flag, QoS byte
 * and retain flag. It is separate from the client library's own event args.
 */
using System;

namespace Elronex.AlphaService.Mobile.Mqtt
{
    public class MqttMsgPublishEventArgs : EventArgs
    {
        public MqttMsgPublishEventArgs(string topic, byte[] message, bool dupFlag, byte qosLevel, bool retain)
        {
            Topic = topic;
            // The array is stored as given, not copied.
            Message = message;
            DupFlag = dupFlag;
            QosLevel = qosLevel;
            Retain = retain;
        }

        public string Topic { get; private set; }
        public byte[] Message { get; private set; }
        public bool DupFlag { get; private set; }
        public byte QosLevel { get; private set; }
        public bool Retain { get; private set; }
    }
}
