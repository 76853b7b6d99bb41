namespace Elronex.AlphaService.Mobile.RestApi
{
    using System;

    using Elronex.Library;
    using Elronex.ServiceBus;

    /// <summary>
    /// provides the factory for <see cref="RestApiServiceBus"/> instances
    /// </summary>
    public class RestApiServiceBusFactory : IRestApiServiceBusFactory
    {
        /// <summary>
        /// gets the connection data instance
        /// </summary>
        private readonly RestApiConnectionData _connectionData;

        /// <summary>
        /// gets the service locator instance
        /// </summary>
        private readonly IServiceLocator _serviceLocator;

        /// <summary>
        /// constructs a new instance of <see cref="RestApiServiceBusFactory"/>
        /// </summary>
        /// <param name="serviceLocator"></param>
        /// <param name="settings"></param>
        public RestApiServiceBusFactory(IServiceLocator serviceLocator, MobileSettings settings)
        {
            this._serviceLocator = serviceLocator;
            // One connection data instance is shared by every bus this factory creates, so
            // invalidating one refreshes all of them.
            this._connectionData = new RestApiConnectionData(settings, this._serviceLocator);
        }

        /// <summary>
        /// <see cref="IRestApiServiceBusFactory"/>
        /// </summary>
        /// <param name="clientFactory"></param>
        /// <param name="nameOfEndpoint"></param>
        /// <param name="messageQueueName"></param>
        /// <returns></returns>
        public IRestApiServiceBus Create(IRestClientFactory clientFactory, String nameOfEndpoint, String messageQueueName)
        {
            // A null queue factory is passed to the base bus.
            return new RestApiServiceBus(this._serviceLocator, clientFactory, nameOfEndpoint, messageQueueName, null, this._connectionData);
        }
    }
}
