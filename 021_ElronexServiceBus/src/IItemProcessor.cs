/*
 * Subscriber contract that processes one queue item, returns a bool, and exposes an
 * IgnoreOwnedMessages flag.
 */
namespace Elronex.ServiceBus
{
    public interface IItemProcessor : IMessageQueueSubscriber
    {
        bool IgnoreOwnedMessages { get; }

        bool ProcessQueueItem(IMessageQueueItem currentQueueItem);
    }
}
