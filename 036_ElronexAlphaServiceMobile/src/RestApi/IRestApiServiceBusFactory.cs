/*
 * Builds a REST API service bus for an endpoint name and a message queue.
 */
namespace Elronex.AlphaService.Mobile.RestApi
{
    public interface IRestApiServiceBusFactory
    {
        IRestApiServiceBus Create(IRestClientFactory clientFactory, string nameOfEndpoint, string messageQueueName);
    }
}
