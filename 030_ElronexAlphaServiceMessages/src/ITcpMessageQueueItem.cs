/*
 * Extends a service-bus queue item with a read-only Id.
 */
namespace Elronex.AlphaService.Messages
{
    using Elronex.ServiceBus;
    
    public interface ITcpMessageQueueItem : IMessageQueueItem
    {
        string Id { get; }
    }
}
