/*
 * Names one endpoint by a string that is set only through the constructor and stored as given.
 */
namespace Elronex.AlphaService.Messages.Internal
{
    public class MessageServiceBusEndpointDispose
    {
        public MessageServiceBusEndpointDispose(string endpointName) => this.EndpointName = endpointName;
        public string EndpointName { get; private set; }
    }
}
