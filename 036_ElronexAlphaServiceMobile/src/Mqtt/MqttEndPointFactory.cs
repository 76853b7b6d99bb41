/*
 * Each call creates an MQTT endpoint with its own MqttServiceBusFactory, and so its own
 * MqttConnectionData. Endpoint names are the given name joined under
 * ServiceBusEndPointNames.MobileMqtt.
 */
using Elronex.AlphaService.Contracts;
using Elronex.Library;
using Elronex.ServiceBus;

namespace Elronex.AlphaService.Mobile.Mqtt
{
    public class MqttEndPointFactory : IMqttEndPointFactory
    {
        public IMobileEndPoint Create(IServiceLocator serviceLocator, MobileSettings settings, string name)
        {
            return new MqttEndPoint(name, serviceLocator, 
                new MqttServiceBusFactory(serviceLocator, settings));
        }

        public virtual string GetEndpointName(string name)
        {
            return ServiceBusEndPointNameHelper.Concat(ServiceBusEndPointNames.MobileMqtt, name);
        }
    }
}
