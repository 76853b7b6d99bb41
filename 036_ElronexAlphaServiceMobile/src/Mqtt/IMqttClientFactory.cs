/*
 * Builds an MQTT client from the given connection data.
 */
namespace Elronex.AlphaService.Mobile.Mqtt
{
    public interface IMqttClientFactory
    {
        IMqttClient Create(IMqttConnectionData connectionData);
    }
}
