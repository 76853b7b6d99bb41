/*
 * Subscriber hook with Processing and Processed callbacks for each queue item; Processing gets a
 * ref handled flag that it may set.
 */
namespace Elronex.ServiceBus
{
    public interface ITraceNotification : IMessageQueueSubscriber
    {
        bool IsActive { get; set; }

        void Processing(IMessageQueueItem currentQueueItem, ref bool handled);

        void Processed(IMessageQueueItem currentQueueItem);
    }
}
