using System;
using System.Collections.Generic;

namespace Elronex.ServiceBus
{
    /// <summary>
    /// Message Queue 
    /// </summary>
    public interface IMessageQueue : IDisposable
    {
        /// <summary>
        /// Get count of registered subscribers.
        /// </summary>
        int RegisteredSubscriberCount { get; }

        /// <summary>
        /// Get the name of the message queue.
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Register subscriber.
        /// </summary>
        /// <param name="bus">Subscriber's bus instance</param>
        void Register(IMessageQueueSubscriber bus);

        /// <summary>
        /// Unregister subscriber, if exits.
        /// </summary>
        /// <param name="bus">Subscriber's bus instance</param>
        void Unregister(IMessageQueueSubscriber bus);

        /// <summary>
        /// Enqueue item sender.
        /// </summary>
        /// <param name="item">Item instance</param>
        void Enqueue(IMessageQueueItem item);

        /// <summary>
        /// Prepend item sender.
        /// </summary>
        /// <param name="item">Item instance</param>
        void Prepend(IMessageQueueItem item);

        /// <summary>
        /// Is current context equal with the internally used context.
        /// </summary>
        /// <returns>True if equal, otherwise false.</returns>
        bool IsCurrentContext();

        /// <summary>
        /// Get count of items in the queue.
        /// </summary>
        int Length { get; }

        /// <summary>
        /// Get a list of messages in the list.
        /// </summary>
        IList<IMessageQueueItem> GetItems { get; }
    }
}
