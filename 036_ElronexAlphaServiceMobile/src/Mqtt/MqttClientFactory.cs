namespace Elronex.AlphaService.Mobile.Mqtt
{
    /// <summary>
    /// provides the factory to create <see cref="IMqttClient"/> instances
    /// </summary>
    public class MqttClientFactory : IMqttClientFactory
    {
        /// <summary>
        /// creates a new instance of a <see cref="IMqttClient"/>
        /// </summary>
        /// <param name="connectionData"></param>
        /// <returns></returns>
        public IMqttClient Create(IMqttConnectionData connectionData)
        {
            // TLS 1.2 is always used, with the client certificate from the connection data.
            return new MqttClientProxy(connectionData.ConnectionString, connectionData.Port, true, connectionData.ClientCertificate, MqttClientProxy.MqttSslProtocols.TLSv1_2);
        }
    }
}
