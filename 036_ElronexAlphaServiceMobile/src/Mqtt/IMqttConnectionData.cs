/*
 * Adds the broker port, the client certificate and the subscription topic to the mobile connection
 * data.
 */
using System.Security.Cryptography.X509Certificates;

namespace Elronex.AlphaService.Mobile.Mqtt
{
    public interface IMqttConnectionData : IMobileConnectionData
    {
        int Port { get; }
        X509Certificate2 ClientCertificate { get; }
        string Topic { get; }
    }
}
