/*
 * Plugs the mobile features into the host service. Initialize registers the factories and services
 * for MQTT, the REST API, database access and the IoT client certificate in the shared service
 * locator. Start then builds a single MobileManager from that same locator. Dispose tears it down
 * and clears the field, so a later Start builds a fresh one.
 */
using Elronex.AlphaService.Contracts.Attributes;
using Elronex.AlphaService.Contracts.Interfaces;
using Elronex.AlphaService.Mobile;
using Elronex.AlphaService.Mobile.Mqtt;
using Elronex.AlphaService.Mobile.RestApi;
using Elronex.Library;
using System;

namespace Elronex.AlphaService.Addin.Mobile
{
    [AddinExport]
    public sealed class Addin : IAddin, IDisposable
    {
        private MobileManager _mobileManager;

        public void Initialize()
        {
            // Lets the shared message serializer pick up the protobuf contracts defined in this
            // add-in's assembly.
            Messages.Serializer.Instance.AppendProtoBufsFromAssembly(GetType().Assembly);

            ServiceLocator.Instance.Add<IMqttEndPointFactory>(new MqttEndPointFactory());
            ServiceLocator.Instance.Add<IMqttClientFactory>(new MqttClientFactory());
            ServiceLocator.Instance.Add<IMqttSerializer>(new MqttSerializer());

            ServiceLocator.Instance.Add<IRestApiEndPointFactory>(new RestApiEndPointFactory());
            ServiceLocator.Instance.Add<IRestClientFactory>(new RestClientFactory());

            // A delegate is registered, so the database repository factory is looked up only when
            // the delegate runs, not while Initialize is running.
            ServiceLocator.Instance.Add<IDatabaseShim>(() => {
                return new DatabaseShim(ServiceLocator.Instance.Resolve<Database.IDatabaseRepositoryFactory>());
            });

            ServiceLocator.Instance.Add<IIotCertificate, IotCertificate>();
        }

        public void Start()
        {
            // Calling Start again while a manager exists does nothing.
            if (_mobileManager == null)
            {
                _mobileManager = new MobileManager(ServiceLocator.Instance);
            }
        }

        public void Dispose()
        {
            if (_mobileManager != null)
            {
                _mobileManager.Dispose();
                // Clearing the field makes a second Dispose a no-op and lets Start create a new
                // manager.
                _mobileManager = null;
            }
        }
    }
}
