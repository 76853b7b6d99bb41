/*
 * Subscriber contract that is given the current item and the queue's item list, and returns a
 * bool.
 */
using System.Collections.Generic;

namespace Elronex.ServiceBus
{
    public interface IItemPreprocessor : IMessageQueueSubscriber
    {
        bool Execute(IMessageQueueItem currentQueueItem, IList<IMessageQueueItem> queue);
    }
}
