/*
 * Builds an MQTT service bus for an endpoint name and a message queue.
 */
namespace Elronex.AlphaService.Mobile.Mqtt
{
    public interface IMqttServiceBusFactory 
    {
        IMqttServiceBus Create(IMqttClientFactory clientFactory, string nameOfEndpoint, string messageQueueName);
    }
}
