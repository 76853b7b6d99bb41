/*
 * Queue without a background process that works on the caller's thread. Each Enqueue or Prepend
 * adds the item and then runs one processing pass at once under a lock. A flag stops idle
 * notifications from nesting when an idle listener enqueues again.
 */
using System.Linq;
using NLog;

namespace Elronex.ServiceBus
{
    public class MessageQueueSync : MessageQueue
    {
        readonly object syncObj = new object();
        bool isInOnIdle = false;

        public MessageQueueSync(string name, Logger logger)
            : base(name, logger, null)
        {
            this.allowParallelProcessing = false;
        }

        /// <summary>
        /// One pass takes the front item, which is the new item only if nothing was waiting ahead
        /// of it.
        /// </summary>
        public override void Enqueue(IMessageQueueItem item)
        {
            lock (syncObj)
            {
                base.Enqueue(item);
                ProcessMessages();
            }
        }

        public override void Prepend(IMessageQueueItem item)
        {
            lock (syncObj)
            {
                base.Prepend(item);
                ProcessMessages();
            }
        }

        /// <summary>
        /// Monitor locks are reentrant, so an idle listener that enqueues on the same thread comes
        /// back here. The flag skips that nested idle round.
        /// </summary>
        protected override void OnIdle()
        {
            if (isInOnIdle)
                return;
            isInOnIdle = true;
            try
            {
                base.OnIdle();
            }
            finally
            {
                isInOnIdle = false;
            }
        }
    }

    public class MessageQueueSyncFactory : IMessageQueueFactory
    {
        public virtual IMessageQueue CreateMessageQueue(string name, Logger logger)
        {
            return new MessageQueueSync(name, logger);
        }
    }
}
