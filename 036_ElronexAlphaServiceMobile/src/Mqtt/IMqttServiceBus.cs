/*
 * A disposable service bus over MQTT that can be disconnected or told to rebuild its client.
 */
using System;
using Elronex.ServiceBus;

namespace Elronex.AlphaService.Mobile.Mqtt
{
    public interface IMqttServiceBus : IServiceBus, IMessageQueueSubscriber, IDisposable
    {
        void Disconnect();
        void Invalidate();
    }
}
