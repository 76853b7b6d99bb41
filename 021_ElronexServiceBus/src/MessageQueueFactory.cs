/*
 * Creates standard MessageQueue instances that share the background factory given at construction,
 * so each queue obtains its own background process from it.
 */
using Elronex.Library.Injection;
using Elronex.Library.Services;
using Elronex.Library.Threading;
using NLog;

namespace Elronex.ServiceBus
{
    internal class MessageQueueFactory : IMessageQueueFactory
    {
        private readonly IBackgroundFactory backgroundFactory;

        public MessageQueueFactory(IBackgroundFactory backgroundFactory)
        {
            this.backgroundFactory = backgroundFactory;
        }

        public virtual IMessageQueue CreateMessageQueue(string name, Logger logger)
        {
            return new MessageQueue(name, logger, backgroundFactory);
        }
    }
}
