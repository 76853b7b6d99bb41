/*
 * Every MQTT service bus made by one factory shares the single MqttConnectionData built here, so
 * invalidating it through one bus changes what the others read. Null is passed as the message
 * queue factory.
 */
using Elronex.Library;

namespace Elronex.AlphaService.Mobile.Mqtt
{
    public class MqttServiceBusFactory : IMqttServiceBusFactory
    {
        private readonly IServiceLocator _serviceLocator;
        private readonly IMqttConnectionData _connectionData;

        public MqttServiceBusFactory(IServiceLocator serviceLocator, MobileSettings settings)
        {
            _serviceLocator = serviceLocator;
            _connectionData = new MqttConnectionData(settings, serviceLocator);
        }

        public IMqttServiceBus Create(IMqttClientFactory clientFactory, string nameOfEndpoint, string messageQueueName)
        {
            return new MqttServiceBus(_serviceLocator, clientFactory, nameOfEndpoint, messageQueueName, null, _connectionData);
        }
    }
    
}
