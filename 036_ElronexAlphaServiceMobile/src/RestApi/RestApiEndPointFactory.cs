namespace Elronex.AlphaService.Mobile.RestApi
{
    using Elronex.AlphaService.Contracts;
    using Elronex.Library;
    using Elronex.ServiceBus;

    /// <summary>
    /// factory for creating <see cref="RestApiEndPoint"/> instances
    /// </summary>
    public class RestApiEndPointFactory : IRestApiEndPointFactory
    {
        /// <summary>
        /// returns the endpoint.name
        /// </summary>
        /// <returns></returns>
        public virtual string GetEndpointName(string name)
        {
            // Every REST endpoint bus name is built under the MobileRestApi prefix plus the given
            // name.
            return ServiceBusEndPointNameHelper.Concat(ServiceBusEndPointNames.MobileRestApi, name);
        }

        /// <summary>
        /// <see cref="IRestApiEndPointFactory"/>
        /// </summary>
        /// <param name="name"></param>
        /// <param name="settings"></param>
        /// <param name="serviceLocator"></param>
        /// <returns></returns>
        public IMobileEndPoint Create(IServiceLocator serviceLocator, MobileSettings settings, string name)
        {
            // Each endpoint gets its own service bus factory and so its own RestApiConnectionData
            // instance.
            return new RestApiEndPoint(name, serviceLocator, new RestApiServiceBusFactory(serviceLocator, settings));
        }
    }
}
