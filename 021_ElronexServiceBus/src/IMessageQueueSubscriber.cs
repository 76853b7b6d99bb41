/*
 * Base contract for anything registered on a queue; it exposes only an endpoint name.
 */
namespace Elronex.ServiceBus
{
    public interface IMessageQueueSubscriber
    {
        string Endpoint { get; }
    }
}
