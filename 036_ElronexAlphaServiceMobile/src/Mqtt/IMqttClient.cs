/*
 * Puts the MQTT client library behind connect, subscribe, publish and disconnect calls, with
 * events for received publishes and for a closed connection.
 */
using System;

namespace Elronex.AlphaService.Mobile.Mqtt
{
    public interface IMqttClient
    {
        event EventHandler<MqttMsgPublishEventArgs> MqttMsgPublishReceived;
        event EventHandler<EventArgs> ConnectionClosed;

        bool IsConnected { get; }

        byte Connect(string clientId);
        void Disconnect();
        ushort Subscribe(string[] topics, byte[] qosLevels);
        ushort Publish(string topic, byte[] message);
    }
}
