/*
 * Creates a message queue with the given name that logs through the given NLog logger.
 */
using NLog;

namespace Elronex.ServiceBus
{
    public interface IMessageQueueFactory
    {
        IMessageQueue CreateMessageQueue(string name, Logger logger);
    }
}
