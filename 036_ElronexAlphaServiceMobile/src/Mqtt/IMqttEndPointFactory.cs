/*
 * Creates MQTT mobile endpoints and maps a plain name to its service bus endpoint name.
 */
using Elronex.Library;

namespace Elronex.AlphaService.Mobile.Mqtt
{
    public interface IMqttEndPointFactory 
    {
        IMobileEndPoint Create(IServiceLocator serviceLocator, MobileSettings settings, string name);

        string GetEndpointName(string name);
    }
}
