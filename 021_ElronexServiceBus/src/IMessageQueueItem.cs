/*
 * Mutable envelope for one queued message: instance id, UTC timestamp, source, sender and receiver
 * endpoint names, the message object and its priority.
 */
using System;

namespace Elronex.ServiceBus
{
    public interface IMessageQueueItem
    {
        Guid Id { get; set; } // message instance id

        DateTime TimestampUtc { get; set; }

        string SourceEndpoint { get; set; }

        string SenderEndpoint { get; set; }

        string ReceiverEndpoint { get; set; }

        object Message { get; set; }

        Priority Priority { get; set; }
    }
}
