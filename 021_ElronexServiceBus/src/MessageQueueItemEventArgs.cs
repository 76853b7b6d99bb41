/*
 * Event argument that carries the queue item reported by a trace callback.
 */
using System;

namespace Elronex.ServiceBus
{
    public class MessageQueueItemEventArgs : EventArgs
    {
        public MessageQueueItemEventArgs(IMessageQueueItem messageQueueItem)
        {
            MessageQueueItem = messageQueueItem;
        }

        public IMessageQueueItem MessageQueueItem { get; private set; }
    }
}
