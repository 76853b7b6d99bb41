/*
 * MQTT connection data: the connection string and topic are set only while registered, and the
 * port always comes from settings. The certificate is loaded from file again on every read.
 */
using System.Security.Cryptography.X509Certificates;
using Elronex.Library;

namespace Elronex.AlphaService.Mobile.Mqtt
{
    public class MqttConnectionData : MobileConnectionData, IMqttConnectionData
    {
        public MqttConnectionData(MobileSettings settings, IServiceLocator serviceLocator) : base(settings, serviceLocator)
        {
        }
        
        public int Port { get; private set; }
        public X509Certificate2 ClientCertificate => _serviceLocator.Resolve<IIotCertificate>().LoadFromFile();

        public string Topic { get; private set; }

        public override void Invalidate()
        {
            lock (_syncObj)
            {
                base.Invalidate();

                // base.Invalidate runs first under the same lock, so these values are read from
                // IsRegistered and _registrationInfo after it has run.
                ConnectionString = IsRegistered ? _registrationInfo.IotConnectionString : null;
                Port = _settings.IotPort;
                Topic = IsRegistered ? _settings.SubscribedTopic : null;
            }
        }
    }
}
