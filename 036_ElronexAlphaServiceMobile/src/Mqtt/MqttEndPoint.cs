/*
 * Builds one mobile endpoint out of three buses: a main bus named by the endpoint factory, an
 * incoming bus on a "msg" queue, and an MQTT bus that uses that same queue name. The main and
 * incoming buses are subscribed to each other for every message. A
 * MobileMessageRegistrationComplete on the main bus makes the MQTT bus rebuild its client from
 * fresh registration data. Disposing releases the MQTT bus first, then the incoming bus, then the
 * main bus.
 */
using System;
using Elronex.ServiceBus;
using NLog;
using Elronex.AlphaService.Contracts;
using Elronex.AlphaService.Messages;
using Elronex.AlphaService.Mobile.Messages;
using Elronex.Library;
using Elronex.Library.Extensions;

namespace Elronex.AlphaService.Mobile.Mqtt
{
    public class MqttEndPoint : IMobileEndPoint
    {
        // ReSharper disable once InconsistentNaming
        private static readonly Logger Logger = LogManager.GetLogger("Elronex.AlphaService.Mobile.Mqtt.MqttEndPoint");

        private IServiceBus _serviceBus;
        private IServiceBus _inServiceBus;
        private readonly IServiceLocator _serviceLocator;
        private IMqttServiceBus _mqttServiceBus;

        #region constructor/destructor

        public MqttEndPoint(string name, IServiceLocator serviceLocator, IMqttServiceBusFactory mqttServiceBusFactory)
        {
            Logger.Debug("Start");

            _serviceLocator = serviceLocator;

            // In this class, State is assigned only here.
            State = MobileEndPointState.Connected;

            // The main bus name comes from IMqttEndPointFactory.GetEndpointName; with
            // MqttEndPointFactory that is the name joined under
            // ServiceBusEndPointNames.MobileMqtt.
            string serviceBusName = _serviceLocator.Resolve<IMqttEndPointFactory>().GetEndpointName(name);

            var inMessageQueueName = ServiceBusEndPointNameHelper.Concat(serviceBusName, "msg");

            _serviceBus = _serviceLocator.Resolve<IServiceBusFactory>().Create(serviceBusName);

            _inServiceBus = _serviceLocator.Resolve<IServiceBusFactory>().Create(ServiceBusEndPointNameHelper.Concat(serviceBusName, ServiceBusEndPointNames.Incoming), inMessageQueueName);

            // The MQTT bus is named from the raw name, not the mapped one, and it reads from the
            // same queue name as the incoming bus.
            _mqttServiceBus = mqttServiceBusFactory.Create(_serviceLocator.Resolve<IMqttClientFactory>(), ServiceBusEndPointNameHelper.Concat(name, ServiceBusEndPointNames.Outgoing), inMessageQueueName);

            // Name is the main bus's endpoint, which can differ from the name passed in.
            Name = _serviceBus.Endpoint;

            // Runs last because it needs all three buses to exist.
            SubscribeServiceBus();
        }

        ~MqttEndPoint()
        {
            Dispose();

            Logger.Debug("Finishing");

        }

        #endregion

        #region public properties

        public string Name { get; private set; }

        public MobileEndPointState State { get; private set; }

        #endregion

        #region public methods

        public override string ToString()
        {
            return $"{Name} [{State}]";
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                TypeExtensions.SafeDispose(ref _mqttServiceBus);
                TypeExtensions.SafeDispose(ref _inServiceBus);
                TypeExtensions.SafeDispose(ref _serviceBus);
            }
        }

        public void Dispose()
        {
            Logger.Debug("Disposing");

            Dispose(true);
            GC.SuppressFinalize(this);
        }

        public AvailableCloudConnectionResponse.Connection GetConnectionInfo()
        {
            return new AvailableCloudConnectionResponse.Connection
            {
                state = State.Equals(MobileEndPointState.Connected)
                    ? AvailableCloudConnectionResponse.Connection.State.CONNECTED
                    : AvailableCloudConnectionResponse.Connection.State.NOT_CONNECTED
            };
        }

        #endregion

        #region private methods

        private void SubscribeServiceBus()
        {
            _serviceBus.Subscribe<object>(_inServiceBus);
            _inServiceBus.Subscribe<object>(_serviceBus);

            _serviceBus.Subscribe<MobileMessageRegistrationComplete>(ProcessMobileMessageRegistrationComplete);
        }

        private void ProcessMobileMessageRegistrationComplete(IMessageArgs args, MobileMessageRegistrationComplete message)
        {
            // Rebuilds the MQTT client so a newly finished registration takes effect without
            // recreating the endpoint.
            _mqttServiceBus.Invalidate();
        }

        #endregion
    }
}
